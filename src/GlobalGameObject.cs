/*
 * Keeps one persistent object that seeds first-run save data. Awake keeps the first instance
 * across scene loads and destroys any later copy. Start writes default dog locks, prices and a
 * starting balance of 100 to PlayerPrefs only when the marker key is absent, so later launches
 * keep the saved progress.
 */
using UnityEngine;

public class GlobalGameObject : MonoBehaviour
{

    private static GlobalGameObject instance = null;

    private void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.HasKey("settingsDone1113190"))
        {

        }
        else
        {
            PlayerPrefs.SetInt("settingsDone1113190", 24189);

            // Lock 0 means unlocked and 1 means locked: dogs 0 and 1 start free, and dogs 2 to 5
            // must be bought at the prices below.
            PlayerPrefs.SetInt("dog0Lock", 0);
            PlayerPrefs.SetInt("dog1Lock", 0);
            PlayerPrefs.SetInt("dog2Lock", 1);
            PlayerPrefs.SetInt("dog3Lock", 1);
            PlayerPrefs.SetInt("dog4Lock", 1);
            PlayerPrefs.SetInt("dog5Lock", 1);

            PlayerPrefs.SetInt("dog2Price", 150);
            PlayerPrefs.SetInt("dog3Price", 200);
            PlayerPrefs.SetInt("dog4Price", 270);
            PlayerPrefs.SetInt("dog5Price", 355);

            PlayerPrefs.SetInt("PlayerBalance", 100);
            PlayerPrefs.Save();
        }

        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
