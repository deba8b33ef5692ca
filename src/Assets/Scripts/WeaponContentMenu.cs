/*
 * Builds one weapon button per inspector entry in Start, setting its type and image and hiding the
 * lock overlay for free or already unlocked weapons. After each spawn, once GameManager reports 10
 * or more weapons, every button shows its WeaponDisabled overlay; nothing here hides them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponContentMenu : MonoBehaviour
{
    /// <summary>
    /// Shares its name with the WeaponButton component, so the component type is written with
    /// global:: in this class.
    /// </summary>
    [Serializable]
    public struct WeaponButton
    {
        public GameManager.WeaponType type;
        public Sprite            image;
    }

    public GameObject WeaponButtonPrefab;

    public List<WeaponButton> WeaponButtons;
    private List<global::WeaponButton> _weaponButtonGameObjects;

    private void OnEnable()
    {
        GameManager.OnWeaponSpawned += CheckForAndDisableSpawn;
    }

    private void OnDisable()
    {
        GameManager.OnWeaponSpawned -= CheckForAndDisableSpawn;
    }

    private void CheckForAndDisableSpawn()
    {
        if (GameManager.GetNumberOfWeaponsSpawned() >= 10)
        {
            foreach (var weaponButton in _weaponButtonGameObjects)
            {
                weaponButton.transform.Find("WeaponDisabled").gameObject.SetActive(true);
            }
        }
    }

    private void Start()
    {
        _weaponButtonGameObjects = new List<global::WeaponButton>();
        
        foreach (var button in WeaponButtons)
        {
            var go = Instantiate(WeaponButtonPrefab, transform).GetComponent<global::WeaponButton>();
            
            _weaponButtonGameObjects.Add(go);
            
            go.SetButtonType(button.type);
            go.SetButtonImage(button.image);

            // A cost of 0 or less means the weapon is free and the overlay is hidden. A priced
            // weapon keeps its overlay unless WeaponManager reports it unlocked.
            if (WeaponManager.GetWeaponCost(button.type) > 0)
            {
                if (WeaponManager.IsWeaponUnlocked(button.type))
                {
                    go.transform.Find("WeaponLocked").gameObject.SetActive(false);
                }
            }
            else
            {
                go.transform.Find("WeaponLocked").gameObject.SetActive(false);
            }
        }
    }
}
