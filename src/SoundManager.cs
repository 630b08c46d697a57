/*
 * Plays sound effects from a single persistent object shared across scenes: Awake keeps the first
 * instance and destroys later copies. Each public method swaps the clip on the one AudioSource and
 * plays it, so a new effect cuts off any effect still playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{


    private static SoundManager instance = null;

    /// <summary>
    /// Clip used by playSound, which the menu buttons call for their click.
    /// </summary>
    public AudioClip soundToPlay;
    public AudioClip Jump, Achievement;

    void Awake()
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
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void playSound()
    {

        GetComponent<AudioSource>().clip = soundToPlay;
        GetComponent<AudioSource>().Play();
    }

    public void BarkSound()
    {
        GetComponent<AudioSource>().clip = Jump;
        GetComponent<AudioSource>().Play();
    }

    public void AchiveGoal()
    {
        GetComponent<AudioSource>().clip = Achievement;
        GetComponent<AudioSource>().Play();
    }
}
