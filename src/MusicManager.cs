/*
 * Plays music across scenes from a single persistent object: Awake keeps the first instance and
 * destroys later copies. Update restarts playback with songs[currentSong] whenever the AudioSource
 * stops. For that reason pauseMusic also sets enabled to false, which keeps Update from restarting
 * the paused clip, and resumeMusic reverses both steps.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{


    private static MusicManager instance = null;


    public AudioClip[] songs;
    public int currentSong;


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
        if (!GetComponent<AudioSource>().isPlaying)
        {
            // Wraps the index into range; for example, currentSong 5 with 3 songs plays songs[2].
            currentSong = currentSong % songs.Length;
            GetComponent<AudioSource>().clip = songs[currentSong];
            GetComponent<AudioSource>().Play();
        }

    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void pauseMusic()
    {
        gameObject.GetComponent<AudioSource>().Pause();
        enabled = false;

    }

    public void resumeMusic()
    {
        enabled = true;
        gameObject.GetComponent<AudioSource>().UnPause();
    }

    public void changeMusic()
    {
        GetComponent<AudioSource>().Stop();

        // Advances and wraps to 0 after the last clip; with 3 songs, index 2 goes back to 0.
        if (currentSong < songs.Length - 1)
        {
            currentSong++;
        }
        else
        {
            currentSong = 0;
        }

        GetComponent<AudioSource>().clip = songs[currentSong];
        GetComponent<AudioSource>().Play();
    }

    public void StopWatchSound()
    {
        GetComponent<AudioSource>().clip = songs[1];
        GetComponent<AudioSource>().Play();
    }

    public void backgroundSound()
    {
        GetComponent<AudioSource>().clip = songs[0];
        GetComponent<AudioSource>().Play();
    }
}
