/*
 * Turns this arrow each frame toward the current goal, chosen from mainGameUIManager state. For
 * missions 1 and 3 it points at the first SampleAgentScript in the scene. While a briefcase is
 * carried it points at the drop marker, and otherwise at the randomly chosen destination. With no
 * goal the arrow object is deactivated.
 */
using UnityEngine;

public class lookAtArrow : MonoBehaviour {

    Transform target;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if ((GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().missionObjectNumber == 1) || (GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().missionObjectNumber == 3))
        {

            SampleAgentScript enemy = FindObjectOfType<SampleAgentScript>();
            // FindObjectOfType returns null once no agent remains, which leads to the hide branch
            // below.
            target = enemy != null ? enemy.gameObject.transform : null;

        }
        else if(GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().briefcaseDrag == true)
        {
            target = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().cubeDestroy.transform;
        }
        else
        {
            target = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().destinationFolder[GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().taskDestination].transform;
        }

        if (target == null)
        {
            this.gameObject.SetActive(false);
        }

        else
        {
            this.gameObject.SetActive(true);
            transform.LookAt(target);
        }
            


        
		
	}
}
