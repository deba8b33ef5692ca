/*
 * Shows and hides three child panels of this canvas. It finds them by name once in Awake and hides
 * them all in Start, so they can be left active in the scene. Opening the settings panel pauses
 * time through TimeManager, and closing it restores normal time. The other panels only toggle
 * their visibility.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour
{
    private Transform _settingsMenu;
    private Transform _iapMenu;
    private Transform _ragdollKilledPanel;

    private void Awake()
    {
        _settingsMenu       = transform.Find("SettingsMenu");
        _iapMenu            = transform.Find("IAPMenu");
        _ragdollKilledPanel = transform.Find("RagdollKilledPanel");
    }

    private void Start()
    {
        _settingsMenu.gameObject.SetActive(false);
        _iapMenu.gameObject.SetActive(false);
        _ragdollKilledPanel.gameObject.SetActive(false);
    }

    public void OpenSettingsMenu()
    {
        _settingsMenu.gameObject.SetActive(true);
        TimeManager.Pause();
    }

    public void OpenRagdollKilledPanel()
    {
        _ragdollKilledPanel.gameObject.SetActive(true);
    }

    public void CloseSettingsMenu()
    {
        _settingsMenu.gameObject.SetActive(false);
        // Unpause sets the time scale back to 1, which also ends any slow motion that was running
        // when the menu opened.
        TimeManager.Unpause();
    }

    public void OpenIapMenu()
    {
        _iapMenu.gameObject.SetActive(true);
    }

    public void CloseIapMenu()
    {
        _iapMenu.gameObject.SetActive(false);
    }
    
    
}
