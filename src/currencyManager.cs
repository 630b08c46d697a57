/*
 * Acts as a collectible that awards currency. When one of six specifically named objects enters
 * its trigger, it adds 10 to mainGameUIManager.currency and calls currencyManagement. It then
 * disables its own collider so it cannot pay twice and destroys itself after one second.
 */
using UnityEngine;

public class currencyManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

     void OnTriggerEnter(Collider col)
    {
        if (col.name == "Wolf 2" || col.name == "Wolf" || col.name == "SheepDog" || col.name == "GermanShepherd 1" || col.name == "GermanShepherd" || col.name == "Dobermann") {
            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().currency += 10;
            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().currencyManagement();
            GetComponent<Collider>().enabled = false;
            Destroy(gameObject, 1);
        }
    }
}
