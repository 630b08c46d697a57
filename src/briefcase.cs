/*
 * Offers the pick-up button for a briefcase. While one of the six named dog colliders stays inside
 * this trigger and the manager is not already carrying a briefcase, the manager's drag button is
 * shown; leaving the trigger hides it. On start it hands the manager the briefcas object, which
 * briefcaseButtonPressed later parents to the dog's jaw.
 */
using UnityEngine;

public class briefcase : MonoBehaviour {

    GameObject player;
    GameObject mouthButton;
    GameObject dogJaw;

    public GameObject briefcas;

	// Use this for initialization
	void Start () {

        mouthButton = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().briefcaseDragButton;

        player = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().player[PlayerPrefs.GetInt("player")];
        dogJaw = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().dogJaw[PlayerPrefs.GetInt("player")];
        GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().briefcase = briefcas;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerStay(Collider col)
    {
        // Checked first so the button stays hidden once carrying has begun.
        if (GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().briefcaseDrag == false)
        {
            if (col.name == "Wolf 2" || col.name == "Wolf" || col.name == "SheepDog" || col.name == "GermanShepherd 1" || col.name == "GermanShepherd" || col.name == "Dobermann")
            {
                mouthButton.gameObject.SetActive(true);

            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.name == "Wolf 2" || col.name == "Wolf" || col.name == "SheepDog" || col.name == "GermanShepherd 1" || col.name == "GermanShepherd" || col.name == "Dobermann")
        {
            mouthButton.gameObject.SetActive(false);
        }
    }
}
