/*
 * Keeps each game setting as an int in a static dictionary keyed by the Setting enum, mirrored in
 * PlayerPrefs under the enum member's name. Awake loads the settings, and Start broadcasts each
 * one through OnSettingChanged so listeners subscribed by then start in sync. SetSetting updates,
 * saves and broadcasts a single value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingsManager : MonoBehaviour
{
    public enum Setting
    {
        CamShakeEnabled, MusicEnabled, SoundEnabled, SlowmoEnabled, BloodEnabled, AdsEnabled
    }

    private static Dictionary<Setting, int> _settings;

    public static event Action<Setting, int> OnSettingChanged;

    private void Awake()
    {
        var dict = new Dictionary<Setting, int>();
        
        // A key not yet in PlayerPrefs reads as 1, so every setting starts enabled. A new Setting
        // member must also be added here and in Start, or GetSetting throws for it.
        dict.Add(Setting.CamShakeEnabled, PlayerPrefs.GetInt(Setting.CamShakeEnabled.ToString(), 1));
        dict.Add(Setting.MusicEnabled, PlayerPrefs.GetInt(Setting.MusicEnabled.ToString(), 1));
        dict.Add(Setting.SoundEnabled, PlayerPrefs.GetInt(Setting.SoundEnabled.ToString(), 1));
        dict.Add(Setting.SlowmoEnabled, PlayerPrefs.GetInt(Setting.SlowmoEnabled.ToString(), 1));
        dict.Add(Setting.BloodEnabled, PlayerPrefs.GetInt(Setting.BloodEnabled.ToString(), 1));
        dict.Add(Setting.AdsEnabled, PlayerPrefs.GetInt(Setting.AdsEnabled.ToString(), 1));

        _settings = dict;
    }

    private void Start()
    {
        OnSettingChanged?.Invoke(Setting.CamShakeEnabled, _settings[Setting.CamShakeEnabled]);
        OnSettingChanged?.Invoke(Setting.MusicEnabled, _settings[Setting.MusicEnabled]);
        OnSettingChanged?.Invoke(Setting.SoundEnabled, _settings[Setting.SoundEnabled]);
        OnSettingChanged?.Invoke(Setting.SlowmoEnabled, _settings[Setting.SlowmoEnabled]);
        OnSettingChanged?.Invoke(Setting.BloodEnabled, _settings[Setting.BloodEnabled]);
        OnSettingChanged?.Invoke(Setting.AdsEnabled, _settings[Setting.AdsEnabled]);
    }

    public static int GetSetting(Setting setting)
    {
        // Throws if called before any SettingsManager has run Awake, since the dictionary is still
        // null.
        return _settings[setting];
    }

    public static void SetSetting(Setting setting, int value)
    {
        _settings[setting] = value;
        PlayerPrefs.SetInt(setting.ToString(), value);
        PlayerPrefs.Save();
        OnSettingChanged?.Invoke(setting, value);
    }
}
