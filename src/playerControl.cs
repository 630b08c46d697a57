/*
 * Moves the player dog from two public axis values read each frame: XAxis turns it, and YAxis
 * walks, runs or backs it up, cross-fading matching animations. Movement is gated by the
 * normalControl flag on mainGameUIManager, which the manager clears during jumps and bomb
 * defusing. Touching a police collider with no task assigned opens the mission offer. Entering a
 * collider tagged Cube shows the briefcase drop button. The target arrow is visible exactly while
 * a task is assigned.
 */
using UnityEngine;
using UnityEngine.UI;


public class playerControl : MonoBehaviour
{
    public float XAxis, YAxis;
    [HideInInspector]
    public float PlayerSpeed = 1, TurningSpeed = 2; GameObject player;                                                          //Variables
    public GameObject TargetArrow;
    
    GameObject popupCanvas;
    Text popupText;

    [HideInInspector]
    public bool normalControl = true;

    void Start()                        
    {
        // Uses the saved player choice, the same index the manager uses to activate the dog.
        player = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().player[PlayerPrefs.GetInt("player")];
        popupCanvas = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().popupCanvas;
        popupText = GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().popupText;
    }

   


   
    
  
    void Update()
    {
        joyStickControl();
        EnableOrDisableArrow();
       
    }

    void joyStickControl()
    {
        // Reads the manager's flag, not this class's own normalControl field.
        if (GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().normalControl == true)
        {
            if (XAxis > 0)
            {
                // Positive XAxis turns left by TurningSpeed * deltaTime * 10 degrees; with
                // TurningSpeed 2 at 60 frames per second that is about 0.33 degrees a frame, or 20
                // degrees a second.
                transform.Rotate(Vector3.up * -TurningSpeed * Time.deltaTime * 2 * 5);
                GetComponent<Animation>().CrossFade("Walk", 0.5f);
            }
            if (XAxis < 0)
            {
                transform.Rotate(Vector3.up * TurningSpeed * Time.deltaTime * 2 * 5);
                GetComponent<Animation>().CrossFade("Walk", 0.2f);
            }
            // Above 0.7 the dog runs. Forward speed is PlayerSpeed * YAxis * 5 units a second, so
            // full stick with PlayerSpeed 1 gives 5.
            if (YAxis > 0.7f)
            {
                transform.Translate(Vector3.forward * PlayerSpeed * Time.deltaTime * YAxis * 5);
                player.GetComponent<Animation>().CrossFade("Run", 0.2f);
            }
            if (YAxis > 0 && YAxis < 0.7f)
            {
                GetComponent<Animation>().CrossFade("Walk", 0.2f);
                transform.Translate(Vector3.forward * PlayerSpeed * Time.deltaTime * YAxis * 5);
            }
            if (YAxis < 0)
            {
                // Backing up uses a factor of 2 instead of 5, and the negative YAxis makes
                // Translate move backwards.
                transform.Translate(Vector3.forward * PlayerSpeed * Time.deltaTime * YAxis * 2);
                GetComponent<Animation>().CrossFade("Walk", 0.2f);
            }
            if (XAxis == 0 && YAxis == 0)
            {
                GetComponent<Animation>().CrossFade("Idled", 0.2f);
            }
        }
    }


    public void jumpButtonPressed()
    {
        GetComponent<Animation>().CrossFade("Jump High", 0.2f);

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "police")
        {
            if (GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().taskAssign == false)
            {
                popupCanvas.gameObject.SetActive(true);

                GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().yesButton.SetActive(true);
                GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().NoButton.SetActive(true);
                popupText.text = ("This is your task, if you want to take this task press 'Yes' button");
                GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().joystick.gameObject.SetActive(false);
                GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().jumpButton.gameObject.SetActive(false);
                // Zeroing the axes stops movement while the offer popup is open and the joystick
                // is hidden.
                XAxis = 0;
                YAxis = 0;
            }
            
        }

        if (col.tag == "Cube")
        {

            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().briefcaseDropButton.gameObject.SetActive(true);

        }
        



    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Cube")
        {
            GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().briefcaseDropButton.gameObject.SetActive(false);
        }

    }

    void EnableOrDisableArrow()
    {
        if (GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().taskAssign == true)
        {
            TargetArrow.gameObject.SetActive(true);
        }
        if (GameObject.Find("ScriptManager").GetComponent<mainGameUIManager>().taskAssign == false)
        {
            TargetArrow.gameObject.SetActive(false);
        }
    }
}
