/*
 * Drives the main menu and the dog-selection screen. Buttons switch between the two panels, play a
 * click through the persistent SoundManager, and forward to CrossPromotion and AdsInappManager,
 * all found by name with GameObject.Find. dogCount indexes Dogs, and only the dog at that index is
 * kept active. PlayerPrefs keys dog{n}Lock (0 unlocked, 1 locked) and dog{n}Price decide whether a
 * dog can start the game or must first be bought from PlayerBalance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUIManager : MonoBehaviour
{
    public GameObject MainMenuPanel;
    public GameObject SelectDogPanel;
    public GameObject[] Dogs;
    public GameObject previousArrow, nextArrow;
    public GameObject LockIcon;
    /// <summary>
    /// Index of the shown dog in Dogs. It starts at 0, and both the PlayerPrefs key names and the
    /// arrow visibility are built from it.
    /// </summary>
    int dogCount;

    public GameObject PopupCanvas;
    public Text PopupText, buyMeText;
    public GameObject buyButton;

    // Use this for initialization
    void Start()
    {
        MainMenuPanel.gameObject.SetActive(true);
        GameObject.Find("MusicManager").GetComponent<MusicManager>().backgroundSound();
        GameObject.Find("MusicManager").GetComponent<MusicManager>().resumeMusic();
        Debug.Log(PlayerPrefs.GetInt("PlayerBalance"));
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so arrow visibility follows dogCount after any change.
        dogCountCheck();
        // Asks the popup manager for its quit confirmation. GetKey is true on every frame while
        // the key is held, so the call repeats until release.
        if (Input.GetKey(KeyCode.Escape))
        {
            GameObject.Find("PopupCanvas").GetComponent<PopUpManager>().displayApplicationQuitPopup();
        }
    }

    public void playButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        MainMenuPanel.gameObject.SetActive(false);
        SelectDogPanel.gameObject.SetActive(true);
        // The cross-promotion icon is hidden while the selection panel is open.
        // BackToMainMenuButtonPressed shows it again.
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
    }

    public void AppOfTheDayButtonPressed()
    {
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPInterstatial();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }

    public void MoreGamesButtonPressed()
    {
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showMoreApps();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }

    public void PrivacyPolicyButtonPressed()
    {
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().ShowPrivacyPolicy();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }

    public void RateUsButtonPressed()
    {
        GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showRateUs();
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
    }

    public void PreviousDogButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // Deactivates the current dog before moving the index, so one entry stays active.
        // dogCountCheck hides this arrow at index 0, which is what keeps dogCount from going
        // negative.
        Dogs[dogCount].gameObject.SetActive(false);
        dogCount--;
        Dogs[dogCount].gameObject.SetActive(true);

        // Reads the new dog's lock flag (for example, dogCount 2 reads "dog2Lock") and shows
        // LockIcon only when the flag is 1. Any other value leaves the icon as it was.
        if(PlayerPrefs.GetInt(("dog"+dogCount+"Lock"))==0)
        {
            LockIcon.gameObject.SetActive(false);
        }
        else if(PlayerPrefs.GetInt("dog" + dogCount + "Lock")==1)
        {
            LockIcon.gameObject.SetActive(true);
        }
    }

    public void NextDogButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        Dogs[dogCount].gameObject.SetActive(false);
        // The next arrow is hidden at index 5, so Dogs must hold at least six entries for this
        // increment to stay in range.
        dogCount++;
        Dogs[dogCount].gameObject.SetActive(true);

        if (PlayerPrefs.GetInt(("dog" + dogCount + "Lock")) == 0)
        {
            LockIcon.gameObject.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("dog" + dogCount + "Lock") == 1)
        {
            LockIcon.gameObject.SetActive(true);
        }
    }

    public void BackToMainMenuButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        MainMenuPanel.gameObject.SetActive(true);
        SelectDogPanel.gameObject.SetActive(false);
        GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
    }

    public void SelectDogButtonPressed()
    {
        // The arrows are hidden while the popup may appear. popupOKButtonPressed shows them again.
        previousArrow.gameObject.SetActive(false);
        nextArrow.gameObject.SetActive(false);
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        // An unlocked dog is saved as "player" and scene 1 is loaded. SceneManager.LoadScene
        // completes on the next frame, so the ad calls after it still run in this one.
        if (PlayerPrefs.GetInt(("dog" + dogCount + "Lock")) == 0)
        {
            PlayerPrefs.SetInt("player", dogCount);
            PlayerPrefs.Save();
            SceneManager.LoadScene(1);
            GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().hideBannerAd();
            GameObject.Find("AdsInappManager").GetComponent<AdsInappManager>().showInterstitialAd();
        }
        // This is a separate if, not an else. A locked dog opens the purchase popup with its
        // price; for example, dog 3 shows 200 from the first-run defaults.
        if (PlayerPrefs.GetInt(("dog" + dogCount + "Lock")) == 1)
        {
            PopupCanvas.gameObject.SetActive(true);
            PopupText.text = "Sorry.....! Dog you're trying to choose is locked. To play with this dog, please press 'Buy' button and pay " + PlayerPrefs.GetInt("dog" + dogCount + "Price") + " $";
            buyButton.gameObject.SetActive(true);
        }
    }

    public void popupOKButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
        PopupCanvas.gameObject.SetActive(false);
        previousArrow.gameObject.SetActive(true);
        nextArrow.gameObject.SetActive(true);
    }

    public void popupBuyButtonPressed()
    {
        GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();

        // A purchase needs price ≤ balance and the dog still locked. For example, a balance of 200
        // buying dog 2 at 150 unlocks it and leaves 50. If the price fits but the dog is already
        // unlocked, neither branch runs and the popup stays as it was.
        if(PlayerPrefs.GetInt("dog" + dogCount + "Price")<=PlayerPrefs.GetInt("PlayerBalance") && PlayerPrefs.GetInt("dog" + dogCount + "Lock")==1)
        {
            PlayerPrefs.SetInt("dog" + dogCount + "Lock", 0);
            PlayerPrefs.SetInt("PlayerBalance", (PlayerPrefs.GetInt("PlayerBalance") - PlayerPrefs.GetInt("dog" + dogCount + "Price")));
            PlayerPrefs.Save();
            PopupText.text = "Congratulations.....! You've sucessfully purchased. Now you can play with this dog";
            buyButton.gameObject.SetActive(false);
            
        }
        else if(PlayerPrefs.GetInt("dog"+dogCount+"Price")>PlayerPrefs.GetInt("PlayerBalance"))
        {
            // Reached when the price exceeds the balance. The Buy button is hidden and the text
            // tells the player to earn more.
            PopupText.text = "Sorry.....! You've not enough cash to purchase this dog. To earn more Money Please complete more missions";
            buyButton.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Sets arrow visibility from dogCount: index 0 hides previous, index 5 hides next, and values
    /// in between show both. The checks run in order, so at 5 the first check shows both arrows and
    /// the third then hides next.
    /// </summary>
    void dogCountCheck()
    {
        if(dogCount>0)
        {
            previousArrow.gameObject.SetActive(true);
            nextArrow.gameObject.SetActive(true);
        }

        if(dogCount<1)
        {
            previousArrow.gameObject.SetActive(false);
            nextArrow.gameObject.SetActive(true);
        }

        if(dogCount==5)
        {
            previousArrow.gameObject.SetActive(true);
            nextArrow.gameObject.SetActive(false);
        }
    }
}
