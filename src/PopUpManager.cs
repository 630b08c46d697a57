using UnityEngine;

/// <summary>
/// Quit popup of the main menu, on the "PopupCanvas" object; its No button hides the panel.
/// </summary>
public class PopUpManager : MonoBehaviour
{
    public GameObject applicationQuitPanel;

    public void displayApplicationQuitPopup()
    {
        applicationQuitPanel.gameObject.SetActive(true);
    }

    public void applicationQuitYesButtonPressed()
    {
        Application.Quit();
    }
}
