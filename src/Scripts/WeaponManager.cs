/*
 * Tracks weapon unlocks and prices. Each weapon's unlock flag is stored in PlayerPrefs under its
 * own key and copied into static fields by Load. Load runs in Awake and after every
 * SetWeaponUnlocked call, and the getters read only those cached fields. Prices come from the
 * inspector list, which Awake shares through a static field so the static GetWeaponCost can reach
 * it. IsWeaponUnlocked and SetWeaponUnlocked map GameManager.WeaponType values to the per-weapon
 * methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    /// <summary>
    /// Pairs a weapon type with its price. Serializable lets the inspector edit the weaponCosts
    /// list.
    /// </summary>
    [Serializable]
    public struct WeaponCost
    {
        public GameManager.WeaponType type;
        public int cost;
    }
    
    // additional
    private static bool _sawbladeUnlocked;
    private static bool _bombUnlocked;
    
    // main 
    private static bool _pistolUnlocked;
    private static bool _assaultRifleUnlocked;
    private static bool _shotgunUnlocked;
    private static bool _machinegunUnlocked;
    private static bool _rocketLauncherUnlocked;
    
    // gun as melee
    private static bool _swordUnlocked;
    private static bool _pistonUnlocked;
    private static bool _chainsawUnlocked;

    /// <summary>
    /// Filled in the inspector. After Awake, _weaponCosts refers to this same list object.
    /// </summary>
    public List<WeaponCost> weaponCosts;
    /// <summary>
    /// Static so that GetWeaponCost needs no instance. It is null until a WeaponManager has run
    /// Awake, and the last instance to wake replaces it.
    /// </summary>
    private static List<WeaponCost> _weaponCosts;

    void Awake()
    {
        Load();
        _weaponCosts = weaponCosts;
    }

    private static void Load()
    {
        // A missing key defaults to 0, so a weapon counts as unlocked only when its stored value
        // is above zero.
        _sawbladeUnlocked = PlayerPrefs.GetInt("SawbladeUnlocked", 0) > 0;
        _bombUnlocked = PlayerPrefs.GetInt("BombUnlocked", 0) > 0;
        
        _pistolUnlocked = PlayerPrefs.GetInt("PistolUnlocked", 0) > 0;
        _assaultRifleUnlocked = PlayerPrefs.GetInt("AssaultRifleUnlocked", 0) > 0;
        _shotgunUnlocked = PlayerPrefs.GetInt("ShotgunUnlocked", 0) > 0;
        _machinegunUnlocked = PlayerPrefs.GetInt("MachinegunUnlocked", 0) > 0;
        _rocketLauncherUnlocked = PlayerPrefs.GetInt("RocketLauncherUnlocked", 0) > 0;
        _swordUnlocked = PlayerPrefs.GetInt("SwordUnlocked", 0) > 0;
        _pistonUnlocked = PlayerPrefs.GetInt("PistonUnlocked", 0) > 0;
        _chainsawUnlocked = PlayerPrefs.GetInt("ChainsawUnlocked", 0) > 0;
    }

    #region Check

    /// <summary>
    /// The getters return the value cached by the last Load; they never read PlayerPrefs
    /// themselves.
    /// </summary>
    public static bool IsSawbladeUnlocked()
    {
        return _sawbladeUnlocked;
    }

    public static bool IsBombUnlocked()
    {
        return _bombUnlocked;
    }

    public static bool IsPistolUnlocked()
    {
        return _pistolUnlocked;
    }

    public static bool IsAssaultRifleUnlocked()
    {
        return _assaultRifleUnlocked;
    }

    public static bool IsShotgunUnlocked()
    {
        return _shotgunUnlocked;
    }

    public static bool IsMachinegunUnlocked()
    {
        return _machinegunUnlocked;
    }

    public static bool IsRocketLauncherUnlocked()
    {
        return _rocketLauncherUnlocked;
    }

    public static bool IsSwordUnlocked()
    {
        return _swordUnlocked;
    }

    public static bool IsPistonUnlocked()
    {
        return _pistonUnlocked;
    }

    public static bool IsChainsawUnlocked()
    {
        return _chainsawUnlocked;
    }
    
    /// <summary>
    /// Pickaxe, Sledgehammer, Airplane, Ball and Anvil have no flag and always return true. Any
    /// type without a case throws MissingFieldException.
    /// </summary>
    public static bool IsWeaponUnlocked(GameManager.WeaponType type)
    {
        switch (type)
        {
            case GameManager.WeaponType.Pickaxe:
            case GameManager.WeaponType.Sledgehammer:
            case GameManager.WeaponType.Airplane:
            case GameManager.WeaponType.Ball:
            case GameManager.WeaponType.Anvil:
                return true;
            case GameManager.WeaponType.Sawblade:
                return IsSawbladeUnlocked();
            case GameManager.WeaponType.Bomb:
                return IsBombUnlocked();
            case GameManager.WeaponType.Pistol:
                return IsPistolUnlocked();
            case GameManager.WeaponType.AssaultRifle:
                return IsAssaultRifleUnlocked();
            case GameManager.WeaponType.Shotgun:
                return IsShotgunUnlocked();
            case GameManager.WeaponType.Machinegun:
                return IsMachinegunUnlocked();
            case GameManager.WeaponType.RocketLauncher:
                return IsRocketLauncherUnlocked();
            case GameManager.WeaponType.Sword:
                return IsSwordUnlocked();
            case GameManager.WeaponType.Piston:
                return IsPistonUnlocked();
            case GameManager.WeaponType.Chainsaw:
                return IsChainsawUnlocked();
            default:
                throw new MissingFieldException("Missing unlock implementation for " + type);
        }
    }

    #endregion

    #region Set

    /// <summary>
    /// Each setter writes 1 and saves PlayerPrefs at once but leaves the cached field unchanged.
    /// Only SetWeaponUnlocked reloads, so a direct call shows up in the getters only after the next
    /// Load.
    /// </summary>
    public static void SetSawbladeUnlocked()
    {
        PlayerPrefs.SetInt("SawbladeUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetBombUnlocked()
    {
        PlayerPrefs.SetInt("BombUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetPistolUnlocked()
    {
        PlayerPrefs.SetInt("PistolUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetAssaultRifleUnlocked()
    {
        PlayerPrefs.SetInt("AssaultRifleUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetShotgunUnlocked()
    {
        PlayerPrefs.SetInt("ShotgunUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetMachinegunUnlocked()
    {
        PlayerPrefs.SetInt("MachinegunUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetRocketLauncherUnlocked()
    {
        PlayerPrefs.SetInt("RocketLauncherUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetSwordUnlocked()
    {
        PlayerPrefs.SetInt("SwordUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetPistonUnlocked()
    {
        PlayerPrefs.SetInt("PistonUnlocked", 1);
        PlayerPrefs.Save();
    }

    public static void SetChainsawUnlocked()
    {
        PlayerPrefs.SetInt("ChainsawUnlocked", 1);
        PlayerPrefs.Save();
    }
    
    public static int GetWeaponCost(GameManager.WeaponType type)
    {
        // Find returns default(WeaponCost) when nothing matches, so an unlisted type costs 0. With
        // duplicate entries, the first match in the list wins.
        var cost = _weaponCosts.Find(w => w.type.Equals(type));
        return cost.cost;
    }

    /// <summary>
    /// Unlike IsWeaponUnlocked, this has no case for the always-available weapons, so passing
    /// Pickaxe or any of the others throws.
    /// </summary>
    public static void SetWeaponUnlocked(GameManager.WeaponType type)
    {
        switch (type)
        {
            case GameManager.WeaponType.Sawblade:
                SetSawbladeUnlocked();
                break;
            case GameManager.WeaponType.Bomb:
                SetBombUnlocked();
                break;
            case GameManager.WeaponType.Pistol:
                SetPistolUnlocked();
                break;
            case GameManager.WeaponType.AssaultRifle:
                SetAssaultRifleUnlocked();
                break;
            case GameManager.WeaponType.Shotgun:
                SetShotgunUnlocked();
                break;
            case GameManager.WeaponType.Machinegun:
                SetMachinegunUnlocked();
                break;
            case GameManager.WeaponType.RocketLauncher:
                SetRocketLauncherUnlocked();
                break;
            case GameManager.WeaponType.Sword:
                SetSwordUnlocked();
                break;
            case GameManager.WeaponType.Piston:
                SetPistonUnlocked();
                break;
            case GameManager.WeaponType.Chainsaw:
                SetChainsawUnlocked();
                break;
            default:
                throw new MissingFieldException("Missing unlock implementation for " + type);
        }
        // Reloads all cached flags so the Is...Unlocked getters reflect the new unlock
        // immediately.
        Load();
    }

    #endregion
}
