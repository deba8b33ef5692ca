/*
 * Marks which of two header buttons, found by name in Awake, is current by giving it the highlight
 * sprite and the other the normal sprite. Both sprites are assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderPanelController : MonoBehaviour
{
    public Sprite normalImage;
    public Sprite highlightImage;

    private Button _weaponsButton;
    private Button _settingsButton;

    private void Awake()
    {
        _weaponsButton  = transform.Find("WeaponsButton").GetComponent<Button>();
        _settingsButton = transform.Find("SettingsButton").GetComponent<Button>();
    }

    public void SetWeaponsHighlighted()
    {
        _weaponsButton.image.sprite = highlightImage;
        _settingsButton.image.sprite = normalImage;
    }

    public void SetSettingsHighlighted()
    {
        _weaponsButton.image.sprite = normalImage;
        _settingsButton.image.sprite = highlightImage;
    }
}
