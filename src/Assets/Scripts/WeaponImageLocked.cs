/*
 * Lock overlay for a weapon button that shows the weapon's cost. On click it spends that amount to
 * unlock the weapon and hides itself; if the balance is short, nothing changes.
 */
using TMPro;
using UnityEngine;

public class WeaponImageLocked : MonoBehaviour
{
    private int _cost;
    private GameManager.WeaponType _type;

    public void SetWeaponType(GameManager.WeaponType type)
    {
        _cost = WeaponManager.GetWeaponCost(type);
        _type = type;
        
        transform.Find("Text").GetComponent<TextMeshProUGUI>().text = $"{_cost}<sprite=0>";
    }

    public void ButtonClicked()
    {
        if (WeaponManager.IsWeaponUnlocked(_type)) return;

        if (CurrencyManager.RemoveCurrency(_cost))
        {
            WeaponManager.SetWeaponUnlocked(_type);
            gameObject.SetActive(false);
        }
    }
}
