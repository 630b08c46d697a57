/*
 * Drives a fleeing NavMeshAgent that runs to the object named Target while one of six named dogs
 * stays inside its trigger, and stops when the dog leaves. Each frame Update measures the distance
 * to the selected player dog, and catchFunction ends the mission once that distance drops below
 * 1.7 units, working through the shared mainGameUIManager on ScriptManager. On start it puts 100
 * on that manager's countdown. A coroutine shows the success popup 1.1 seconds after the catch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;




public class SampleAgentScript : MonoBehaviour {

    Transform target;
    NavMeshAgent agent;
    /// <summary>
    /// Set once by catchFunction; after that the trigger handlers stop steering and the catch
    /// cannot fire again.
    /// </summary>
    bool catchEnemy; 
    GameObject player;
    float playerDistance;                                                       //distance from Enemy to player

    // Use this for initialization
    void Start () {
        agent = GetComponent <NavMeshAgent> ();                                //Grabing NavMeshAgent
        catchEnemy = false;                                                     
        // Same index into the manager's player array that mainGameUIManager activates, so
        // distances are measured to the dog actually in play.
        player = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().player[PlayerPrefs.GetInt("player")];                                  // grabing player          
        target = GameObject.Find("Target").transform;                  // Destination for enemy
        // Gives this mission 100 on the manager's countdown; the value only drops once the
        // manager's timer flag is set.
        GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().time = 100;
    }
	
	// Update is called once per frame
	void Update () {
        playerDistance =Vector3.Distance (player.transform.position,this.transform.position) ;        // calculating distance from Player and Enemy
        catchFunction();                                                                                //catching logic
    }
   
   void OnTriggerStay(Collider col)                                                             
    {

   
         
        if (catchEnemy == false)
        {

            // Only these six collider names count as the player dog; any other collider in the
            // trigger is ignored.
            if (col.name=="Wolf 2" || col.name == "Wolf" || col.name == "SheepDog" || col.name== "GermanShepherd 1" || col.name == "GermanShepherd" || col.name =="Dobermann")
            {

               
                // Runs on every physics step while the dog stays inside, so the destination is
                // refreshed continuously.
                agent.SetDestination(target.position);                                     // running away from player
                this.GetComponent<Animation>().CrossFade("running", 0.5f);



                }

            

        }
    }

    void OnTriggerExit(Collider coll)                                                              //stop running when leaving
    {
        if (catchEnemy == false)
        {
            if (coll.name == "Wolf 2" || coll.name == "Wolf" || coll.name == "SheepDog" || coll.name == "GermanShepherd 1" ||coll.name == "GermanShepherd" || coll.name == "Dobermann")
            {
                // Targeting its own position makes the agent stop where it stands.
                agent.SetDestination(transform.position);
                this.GetComponent<Animation>().CrossFade("searching", 0.5f);
               
            }

            
        }
    }

    void catchFunction()
    {
        // 1.7 units is the catch radius: a distance of 1.6 catches, 1.8 does not.
        if(playerDistance < 1.7f && catchEnemy == false)
        {
           

            this.GetComponent<Animation>().CrossFade("fall", 0.5f);
                                                                               //fall Animation
            catchEnemy = true;
          
            agent.SetDestination(transform.position);

            Destroy(this.gameObject, 5f);
   
          

            // Clearing taskAssign lets a policeman offer a new mission and hides the player's
            // target arrow.
            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().taskAssign=false;

           
            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().glow.gameObject.SetActive(true);

            // Stopping the clock freezes the remaining time, so the manager's countdown does not
            // keep running after the catch.
            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().timer = false;
            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().stopWatch.gameObject.SetActive(false);

            Instantiate(GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().currenyPrefab, transform.position, transform.rotation);
            // The coroutine waits 1.1 seconds, less than the 1.5-second Destroy below, so it
            // finishes before this object and its coroutines go away.
            StartCoroutine(sabar());
            
            Destroy(this.gameObject,1.5f);
        }
    }

    IEnumerator sabar()
    {
        yield return new WaitForSeconds(1.1f);

        GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().popupCanvas.gameObject.SetActive(true);
        GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().popupText.text = "Good Work, Go to the nearest policeman to get missions!";
        GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().OKButton.gameObject.SetActive(true);

    }

}
