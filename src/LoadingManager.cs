using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GameObject.Find("MusicManager").GetComponent<MusicManager>().pauseMusic();
    }

    // Update is called once per frame
    void Update()
    {
        // Polls every frame until scene 2 is fully streamed, then restores normal time scale and
        // loads it.
        if (Application.GetStreamProgressForLevel(2) == 1)
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(2);
        }
    }
}
