/*
 * Looks up the settings content panel, the in-app purchase menu and that menu's buttons by child
 * name in Awake, then runs a platform check in Start once those references exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAdaptations : MonoBehaviour
{
    private Transform _settingsContent;
    private Transform _iapMenu;
    private Button[] _iapButtons;

    private void Awake()
    {
        _settingsContent = transform.Find("SettingsMenu").Find("SettingsContent");
        _iapMenu = transform.Find("IAPMenu");
        _iapButtons = _iapMenu.GetComponentsInChildren<Button>();
    }

    private void Start()
    {
        CheckAndCensorForApple();
    }

    private void CheckAndCensorForApple()
    {
    }
}
