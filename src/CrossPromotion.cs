/*
 * Keeps one cross-promotion object alive across scene loads, and shows or hides its icon and panel
 * when called. Awake destroys any copy that arrives while an instance is registered. OnDestroy
 * then frees the static slot.
 */
using UnityEngine;

/// <summary>
/// Persistent singleton for the cross-promotion icon and its interstitial panel, which its close
/// button hides.
/// </summary>
public class CrossPromotion : MonoBehaviour
{

    private static CrossPromotion instance = null;

    public GameObject CPIcon;
    public GameObject CPInterstatialPanel;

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

    void OnDestroy()
    {
        // A destroyed duplicate also runs OnDestroy, so this check stops it from clearing the
        // surviving instance.
        if (instance == this)
        {
            instance = null;
        }
    }

    public void hideCPIcon()
    {
        CPIcon.gameObject.SetActive(false);
    }

    public void showCPIcon()
    {
        CPIcon.gameObject.SetActive(true);
    }

    public void showCPInterstatial()
    {
        CPInterstatialPanel.gameObject.SetActive(true);
    }
}
