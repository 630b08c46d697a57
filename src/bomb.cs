/*
 * Registers the spawned bomb with mainGameUIManager and puts 80 on its countdown. It shows the
 * defuse button only while one of the six named dog colliders is inside its trigger. Pressing that
 * button is handled by the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class bomb : MonoBehaviour {

    GameObject bombDiffuseButton;
    GameObject player;
    Slider bombSlider;
    // Use this for initialization
    void Start()
    {
        bombDiffuseButton = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().bombDiffuseButton;
        // The manager later uses this reference to destroy the bomb and spawn the reward at its
        // position.
        GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().bomb = this.gameObject;

        GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().time = 80;  

    }

    // Update is called once per frame
    void Update()
    {

        }

    void OnTriggerEnter(Collider col)
    {
        if (col.name == "Wolf 2" || col.name == "Wolf" || col.name == "SheepDog" || col.name == "GermanShepherd 1" || col.name == "GermanShepherd" || col.name == "Dobermann")
        {

            bombDiffuseButton.gameObject.SetActive(true);

        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.name == "Wolf 2" || col.name == "Wolf" || col.name == "SheepDog" || col.name == "GermanShepherd 1" || col.name == "GermanShepherd" || col.name == "Dobermann")
        {

            bombDiffuseButton.gameObject.SetActive(false);

        }
    }

}
