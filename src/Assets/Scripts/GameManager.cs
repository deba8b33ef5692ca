/*
 * Builds each scene from static background and ragdoll prefabs, spawns weapons chosen from an
 * inspector list, and handles level resets and Unity Ads. The static prefab fields outlive scene
 * reloads, so LevelManager can set them and then call ResetLevel to load a different level. A
 * ragdoll kill grants currency and opens a panel. Finishing a rewarded video grants more currency
 * and delays the next interstitial. Static counters track weapons spawned this level and resets
 * since the last ad.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Reset to 0 by ResetLevel and capped at 10 by SpawnWeaponType, so at most ten weapons spawn
    /// per level.
    /// </summary>
    private static int _nSpawned;
    private bool _adsEnabled = true;
    /// <summary>
    /// Counts resets since the last interstitial; a negative value pushes the next ad further away.
    /// </summary>
    private static int _adCounter;

    public static event Action OnWeaponSpawned;

    // Weapons
    public enum WeaponType
    {
        Pickaxe,
        Sledgehammer,
        Airplane,
        Ball,
        Anvil,
        Sawblade,
        Bomb,
        Pistol,
        Shotgun,
        AssaultRifle,
        Machinegun,
        RocketLauncher,
        Sword,
        Piston,
        Chainsaw,
    }

    [Serializable]
    public struct Weapon
    {
        public WeaponType type;
        public GameObject prefab;
    }
    
    [Header("Spawnables")]
	public List<Weapon> weaponPrefabs;

    // Exposed objects
    public GameObject startBackgroundPrefab;
    public GameObject startRagdollPrefab;
    /// <summary>
    /// Static so a level selection survives SceneManager.LoadScene; the serialized start prefabs
    /// are used only while these are still unset.
    /// </summary>
    public static GameObject BackgroundPrefab, RagdollPrefab;

    #region Unity events

    private void Awake()
    {
        Application.targetFrameRate = 60;

        // Initial
        if (!BackgroundPrefab)
        {
            BackgroundPrefab = startBackgroundPrefab;
        }
        if (!RagdollPrefab)
        {
            RagdollPrefab = startRagdollPrefab;
        }
        // Runs on every scene load, so the current background and ragdoll are rebuilt after each
        // reset.
        Instantiate(BackgroundPrefab);
        Instantiate(RagdollPrefab);
    }

    private void OnEnable()
    {
        SettingsManager.OnSettingChanged += OnSettingChanged;
        RagdollManager.OnRagdollKilled += RagdollKilled;
    }

    private void RagdollKilled()
    {
        CurrencyManager.AddCurrency(100);
        FindObjectOfType<CanvasController>().OpenRagdollKilledPanel();
    }

    private void OnDisable()
    {
        SettingsManager.OnSettingChanged -= OnSettingChanged;
        RagdollManager.OnRagdollKilled -= RagdollKilled;
    }

    private void OnSettingChanged(SettingsManager.Setting setting, int value)
    {
        if (setting.Equals(SettingsManager.Setting.AdsEnabled))
        {
            // Any value above zero enables interstitial ads.
            _adsEnabled = value > 0;
        }
    }

    #endregion

    #region Static methods

    public static int GetNumberOfWeaponsSpawned()
    {
        return _nSpawned;
    }

    #endregion

    #region Public methods

    // Reset level
    public void ResetLevel()
    {
        CurrencyManager.Save();

        _nSpawned = 0;
        
        // The ad shows on the third reset: the counter goes 0 to 1 to 2 over the first two resets,
        // and at 2 the ad plays and the counter returns to 0. With ads disabled the counter keeps
        // climbing, so re-enabling ads shows one on the next reset.
        if (_adsEnabled && _adCounter >= 2)
        {
            Advertisement.Show();
            _adCounter = 0;
        }
        else
        {
            _adCounter++;
        }

        TimeManager.ForceStopSlowMo();

        // Reload first scene in build
        SceneManager.LoadScene(0);
    }
    
    public void ShowRewardedVideo()
    {
        // The result arrives later through HandleRewardedVideoResult, and only a Finished result
        // grants the reward.
        Advertisement.Show("rewardedVideo", new ShowOptions() {resultCallback = HandleRewardedVideoResult});
    }

    public static bool IsRewardedVideoReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    private void HandleRewardedVideoResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                ShowRewardedVideoCompleted();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    private void ShowRewardedVideoCompleted()
    {
        CurrencyManager.AddCurrency(1500);
        // At -2, the counter must climb from -2 to 2 before an ad plays, so the next interstitial
        // comes on the fifth reset after the reward instead of the third.
        _adCounter = -2;
    }

    // Spawns weapon
    public void SpawnWeaponType(WeaponType type)
    {
        // No more than 10 weapons
        if (_nSpawned >= 10) return;

        // Find weapon
        Weapon weapon = weaponPrefabs.Find(w => w.type.Equals(type));

        // Spawn weapon
        Instantiate(weapon.prefab, weapon.prefab.transform.position, weapon.prefab.transform.rotation);
        // The requested type needs an entry in weaponPrefabs, and the first match wins. With no
        // match, List.Find returns a default Weapon whose null prefab makes the spawn above throw
        // before this count runs.
        _nSpawned++;

        // Close menu
        OpenMenuButton.ForceCloseMenu();
        
        // Event
        OnWeaponSpawned?.Invoke();
    }

    #endregion

}
