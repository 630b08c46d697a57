/*
 * Central game state and UI controller that the other scripts reach through
 * GameObject.Find("ScriptManager"). It holds the countdown, the mission flags, the chosen
 * destination and mission, and the persisted currency. taskPopupAccept picks a random destination
 * and mission prefab; the clock is then started by taskPopupOKButtonPressed or
 * briefcaseButtonPressed, and bomb and SampleAgentScript set time when they start. Update lowers
 * time while timer is set, and once it falls below 2 with a task assigned, it fails the mission
 * and charges 13. Successful paths stop the clock, spawn currenyPrefab and reopen a popup sending
 * the player back to a policeman.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class mainGameUIManager : MonoBehaviour {


    /// <summary>
    /// Indexed by the saved "player" preference; dogJaw is a parallel array read with the same
    /// index.
    /// </summary>
    public GameObject[] player;
    int CurrentPlayer;

    [HideInInspector]
    public GameObject bomb;
    [HideInInspector]
    public GameObject briefcase;

    [HideInInspector]
    public int taskDestination;
    public GameObject[] destinationFolder;

    public GameObject police;

    public GameObject popupCanvas;
    public Text popupText;
    public GameObject yesButton;
    public GameObject NoButton;
    public GameObject OKButton;

    int briefcaseDropDestination;
    public GameObject joystick;
    /// <summary>
    /// True while a mission is in progress. playerControl shows the arrow and withholds the police
    /// offer while it is set, and the time-out branch in Update acts only when it is set.
    /// </summary>
    public bool taskAssign;
    public GameObject[] dogJaw;
    public GameObject bombDiffuseButton;
    public GameObject briefcaseDropButton;
    public GameObject briefcaseDragButton;
    public Slider bombSlider;
    public GameObject briefcaseDestination;

    public GameObject[] missionObjects;
    [HideInInspector]
    public int missionObjectNumber;

    public GameObject[] policeMan;

    public GameObject glow;
    [HideInInspector]
    public GameObject briefcaseDestinationCube;
    [HideInInspector]
    public GameObject cubeDestroy;

    public GameObject MissionInstentiate;
    /// <summary>
    /// Set while the briefcase is carried; it hides the pick-up button and redirects the arrow.
    /// </summary>
    public bool briefcaseDrag;
    /// <summary>
    /// Mission countdown. It starts at 5 and is overwritten with 60 by briefcaseButtonPressed, 80
    /// by bomb and 100 by SampleAgentScript.
    /// </summary>
    public float time;
    [HideInInspector]
    public bool timer;
    public Text stopWatchTimeText;
    public GameObject stopWatch;

    public GameObject currenyPrefab;

    [HideInInspector]
    public int currency;
    public Text currencyBox;

    public GameObject moneyContainer;

    [HideInInspector]
    public bool normalControl = true;
    
    public GameObject jumpButton;

    public GameObject[] missionObjectives;

    public GameObject pauseContainer;
    public GameObject pauseButton;
    // Use this for initialization
    void Start () {

        GameObject.Find("SoundManager").GetComponent<SoundManager>().BarkSound();
        // Starting at 5 keeps time above the time-out threshold of 2 until a mission sets its own
        // value.
        time = 5;
        currency = PlayerPrefs.GetInt("PlayerBalance");
        // Writes the loaded balance straight back; Update handles the clamp and the display.
        currencyManagement();

        timer = false;

        CurrentPlayer = PlayerPrefs.GetInt("player");
        player[CurrentPlayer].gameObject.SetActive(true);
        taskAssign = false;
        briefcaseDropButton.gameObject.SetActive(false);
        briefcaseDragButton.gameObject.SetActive(false);
        bombDiffuseButton.gameObject.SetActive(false);
        bombSlider.gameObject.SetActive(false);
        Debug.Log("my Amount:" + PlayerPrefs.GetInt("PlayerBalance"));

       
        briefcaseDrag = false;
        popupCanvas.gameObject.SetActive(true);
        popupText.text = "Go to the nearest policeman to get missions!";
        OKButton.gameObject.SetActive(true);



    }

    public void jumpButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().BarkSound();

        normalControl = false;
        player[CurrentPlayer].GetComponent<Animation>().CrossFade("Jump High", 0.2f);
        StartCoroutine(normalControllerTrue());
    }
    // Update is called once per frame
    void Update () {
        // Mirrors pauseButtonPressed for the escape key; timeScale 0 also freezes the countdown,
        // since each step is scaled by it.
        if (Input.GetKeyDown("escape"))
        {
            pauseContainer.gameObject.SetActive(true);
            joystick.gameObject.SetActive(false);
            pauseButton.gameObject.SetActive(false);
            jumpButton.gameObject.SetActive(false);
            Time.timeScale = 0f;
            timer = false;
            GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
            GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
        }
        // Reassigned every frame so the camera follows the active dog.
        GameObject.Find("Main Camera").GetComponent<SmoothFollow>().target = player[CurrentPlayer].transform;
        if (timer == true)
        {
            // At timeScale 1 this removes 0.02 per frame, not per second; starting from 60, the
            // threshold of 2 is crossed after 2900 frames.
            time -= 0.02f * Time.timeScale;
            stopWatch.gameObject.SetActive(true);

        }


        // The action buttons are hidden whenever time is under 2, even with no task assigned.
        if (time < 2)
        {
            briefcaseDragButton.gameObject.SetActive(false);
            briefcaseDropButton.gameObject.SetActive(false);
            bombDiffuseButton.gameObject.SetActive(false);
            if (taskAssign == true)
            {

                if (cubeDestroy != null)
                    Destroy(cubeDestroy.gameObject);
                Destroy(MissionInstentiate.gameObject, 3f);
                // Raising time back to 5 lifts it above the threshold, so this failure branch runs
                // once rather than every frame.
                time = 5;
                popupCanvas.gameObject.SetActive(true);
                popupText.text = "Sorry....! TimesUp, Go to the nearest policeman to get missions!";
                jumpButton.gameObject.SetActive(false);
                OKButton.gameObject.SetActive(true);
                yesButton.gameObject.SetActive(false);
                NoButton.gameObject.SetActive(false);

                // The 13 penalty applies only if the clock was running, and timer is cleared just
                // below, so it is charged once.
                if (timer == true)
                {
                    currency = currency - 13;
                    currencyManagement();
                }

                timer = false;
                glow.gameObject.SetActive(true);
                stopWatch.gameObject.SetActive(false);
                briefcaseDrag = false;

                GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();

                GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();    
                GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPInterstatial();


            }
        }

        // A penalty can push the balance negative: 10 - 13 = -3 is saved, then clamped to 0 and
        // saved again on this check.
        if (currency < 0)
        {
            currency = 0;
            currencyManagement();
        }

        currencyBox.text = (currency + " $");
        stopWatchTimeText.text = time.ToString("F2");

	}

    public void taskPopupAccept()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().BarkSound();

        popupCanvas.gameObject.SetActive(false);
        // Random.Range with ints excludes the upper bound, so every entry of each array can be
        // picked.
        taskDestination = Random.Range(0, destinationFolder.Length);
        missionObjectNumber = Random.Range(0, missionObjects.Length);
        destinationFolder[taskDestination].gameObject.SetActive(true);
        taskAssign = true;

        joystick.gameObject.SetActive(true);
        MissionInstentiate = Instantiate(missionObjects[missionObjectNumber], destinationFolder[taskDestination].transform.position, transform.rotation);
        glow.gameObject.SetActive(false);
        yesButton.gameObject.SetActive(false);
        NoButton.gameObject.SetActive(false);
        jumpButton.gameObject.SetActive(true);
        Debug.Log(missionObjectNumber);
        // missionObjectives needs at least as many entries as missionObjects, since both use the
        // same index.
        missionObjectives[missionObjectNumber].gameObject.SetActive(true);
        Debug.Log(MissionInstentiate.name);

        

    }

    public void taskPopupReject()
    {

        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

        popupCanvas.gameObject.SetActive(false);
        joystick.gameObject.SetActive(true);
        yesButton.gameObject.SetActive(false);
        NoButton.gameObject.SetActive(false);
        jumpButton.gameObject.SetActive(true);

    }

    public void OKButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();


        popupCanvas.gameObject.SetActive(false);
        OKButton.gameObject.SetActive(false);
        taskAssign = false;
        jumpButton.gameObject.SetActive(true);

    }

    public void taskPopupOKButtonPressed()
    {

        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();


        missionObjectives[missionObjectNumber].gameObject.SetActive(false);

        // Mission 0 starts no clock here; for the briefcase, briefcaseButtonPressed starts it.
        if (missionObjectNumber == 1 || missionObjectNumber == 2 || missionObjectNumber == 3 || missionObjectNumber == 4)
        {
            timer = true;
            
        }

    }

    public void briefcaseButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().BarkSound();


        // Picks which policeman receives the briefcase; the marker below is spawned at that
        // policeman's position.
        briefcaseDropDestination = Random.Range(0, policeMan.Length);
        briefcase.transform.parent = dogJaw[CurrentPlayer].transform;
        // Zeroing the local pose after parenting snaps the briefcase into the jaw.
        briefcase.transform.localPosition = Vector3.zero;
        briefcase.transform.localRotation = Quaternion.identity;

        cubeDestroy = Instantiate(briefcaseDestination, policeMan[briefcaseDropDestination].transform.position, GameObject.Find("ScriptManager").transform.rotation);

        time = 60;
        timer = true;
        briefcaseDrag = true;
        // Requires the briefcase to have at least two children.
        Destroy(briefcase.transform.GetChild(1).gameObject);




    }

    public void bombDiffuseButtonPressed()
    {


        GameObject.Find("SoundManager").GetComponent<SoundManager>().BarkSound();

        normalControl = false;
        player[CurrentPlayer].GetComponent<Animation>().CrossFade("start & End Eating",0.2f);
        // The slider animates during the defuse; normalControlTimer turns it off after 12.4
        // seconds.
        bombSlider.GetComponent<Animator>().enabled = true;
        StartCoroutine(normalControlTimer());
        bombDiffuseButton.gameObject.SetActive(false);
        bombSlider.gameObject.SetActive(true);
        timer = false;

        moneyContainer.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
        jumpButton.gameObject.SetActive(false);
        stopWatch.gameObject.SetActive(false);
        joystick.gameObject.SetActive(false);
       
        popupCanvas.gameObject.SetActive(true);
        popupText.text = "Please wait, Dog is diffusing bomb";
        // Resetting time to 5 keeps it above the time-out threshold while the clock is stopped.
        time = 5;

    }


    public void briefcaseDropButtonPressed()
    {
        briefcaseDrag = false;
        briefcaseDragButton.gameObject.SetActive(false);
        briefcaseDropButton.gameObject.SetActive(false);

        GameObject.Find("SoundManager").GetComponent<SoundManager>().BarkSound();
        briefcase.transform.parent = null;
        // The dropped briefcase is placed at a fixed height of 130.083, and the reward below
        // spawns from its transform.
        briefcase.transform.position = new Vector3(briefcase.transform.localPosition.x,130.083f, briefcase.transform.localPosition.z);
        glow.gameObject.SetActive(true);
        // Destroy takes effect at the end of the frame, so the briefcase transform can still be
        // read for the currency spawn below.
        Destroy(briefcase);
        // Clears taskAssign after five seconds.
        StartCoroutine(taskAssignDelay());
        Destroy(cubeDestroy);
        timer = false;
        Instantiate(currenyPrefab, briefcase.transform.position, briefcase.transform.rotation);
        stopWatch.gameObject.SetActive(false);



        popupCanvas.gameObject.SetActive(true);
        popupText.text = "Go to the nearest policeman to get missions!";
        OKButton.gameObject.SetActive(true);

        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPInterstatial();

    }
    public IEnumerator normalControlTimer()
    {
        yield return new WaitForSeconds(12.4f);
        // Re-enables the capsule colliders under police; taskAssign is cleared inside the loop, so
        // only when police has at least one child.
        foreach (Transform child in police.transform)
        {
            child.GetComponent<CapsuleCollider>().enabled = true;
            taskAssign = false;
        }
        normalControl = true;
        bombSlider.GetComponent<Animator>().enabled = false;
        bombSlider.gameObject.SetActive(false);
        // The bomb is destroyed after 0.5 seconds, so its transform is still valid for the reward
        // spawned below.
        Destroy(bomb,0.5f);

        glow.gameObject.SetActive(true);
        moneyContainer.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(true);
        jumpButton.gameObject.SetActive(true);
        joystick.gameObject.SetActive(true);
       
        Instantiate(currenyPrefab,bomb.transform.position,bomb.transform.rotation);


        popupCanvas.gameObject.SetActive(false);
        popupCanvas.gameObject.SetActive(true);
        popupText.text = "Go to the nearest policeman to get missions!";
        OKButton.gameObject.SetActive(true);


        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPInterstatial();

    }

    public IEnumerator taskAssignDelay()
    {
        yield return new WaitForSeconds(5);
        taskAssign = false;
        
    }

    IEnumerator normalControllerTrue()
    {
        yield return new WaitForSeconds(1.3f);
        // The jump locks the controls for 1.3 seconds.
        normalControl = true;


    }
    IEnumerator TimeControllerFalse()
    {
        yield return new WaitForSeconds(0.3f);
        timer = false;


    }


    public void pauseButtonPressed()
    {

        pauseContainer.gameObject.SetActive(true);
        joystick.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(false);
        jumpButton.gameObject.SetActive(false);
        Time.timeScale = 0f;
        timer = false;
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();

    }


    public void restartGame()
    {

        SceneManager.LoadScene(1);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }


    public void resumeGame()
    {

        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        pauseContainer.gameObject.SetActive(false);
        joystick.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(true);
        jumpButton.gameObject.SetActive(true);
        Time.timeScale = 1f;

        // Resuming restarts the countdown only for an active timed mission that is not being defused,
        // or for mission 0 while carrying the briefcase.
        if (missionObjectNumber == 1 || missionObjectNumber == 2 || missionObjectNumber == 3 || missionObjectNumber == 4)
        {
            if(taskAssign == true && !bombSlider.gameObject.activeSelf)
            timer = true;

        }
        else if (taskAssign == true && missionObjectNumber == 0 && briefcaseDrag == true)
        {
            timer = true;
        }


    }

    public void GoToMainMenu()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        SceneManager.LoadScene(0);
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showBannerAd();
    }

    public void currencyManagement()
    {

        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // Each currency change calls this, so the balance persists under "PlayerBalance".
        PlayerPrefs.SetInt("PlayerBalance", currency);
        PlayerPrefs.Save();
    }

}
