/*
 * When clicked, spawns its assigned weapon type through the GameManager found in Awake.
 * SetButtonType also passes the type to the WeaponLocked child, which shows the cost and handles
 * unlocking.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponButton : MonoBehaviour
{
    private GameManager.WeaponType _type;

    private Image           _weaponImage;
    private GameManager _gameManager;

    private void Awake()
    {
        _weaponImage    = transform.Find("WeaponImage").GetComponent<Image>();
        _gameManager = FindObjectOfType<GameManager>();
    }

    public void ClickButton()
    {
        _gameManager.SpawnWeaponType(_type);
    }

    public void SetButtonImage(Sprite image)
    {
        _weaponImage.sprite = image;
        _weaponImage.preserveAspect = true;
    }

    public void SetButtonType(GameManager.WeaponType type)
    {
        _type = type;
        transform.Find("WeaponLocked").GetComponent<WeaponImageLocked>().SetWeaponType(type);
    }
}
