/*
 * Owns the global time scale, handling brief slow-motion bursts and pause/unpause through a single
 * instance and adjusting audio and music pitch. Slow motion runs only after SlowmoEnabled has been
 * broadcast as on, and it never starts while a burst is already running.
 */
using System;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private static TimeManager _instance;
    private bool   _slowMoStarted;
    
    private static bool _slowMoEnabled;

    private void Awake()
    {
        _slowMoStarted = false;
        // The first instance becomes the static instance; later ones destroy their own GameObject.
        if (!_instance)
        {
            _instance = this;
        }
        else
            Destroy(gameObject);
    }

    private void OnEnable()
    {
        SettingsManager.OnSettingChanged += OnSettingChanged;
    }

    private void OnDisable()
    {
        SettingsManager.OnSettingChanged -= OnSettingChanged;
    }

    private void OnSettingChanged(SettingsManager.Setting setting, int value)
    {
        if (setting.Equals(SettingsManager.Setting.SlowmoEnabled))
        {
            _slowMoEnabled = value > 0;
        }
    }

    public static void SlowMoOneShot()
    {
        if (_instance._slowMoStarted || !_slowMoEnabled) return;
        _instance.StartSlowMo();
    }

    private void StartSlowMo()
    {
        Time.timeScale     = .1f;
        
        AudioManager.SetPitch(.5f);
        MusicManager.SetPitch(.75f);

        _slowMoStarted = true;
        
        // Invoke runs on scaled time, so 0.2 s at a 0.1 time scale lasts about 2 real seconds.
        Invoke("StopSlowMo", .2f);
    }

    private void StopSlowMo()
    {
        Time.timeScale     = 1f;
        
        AudioManager.SetPitch(1);
        MusicManager.SetPitch(1);
        
        _slowMoStarted = false;
    }

    public static void ForceStopSlowMo()
    {
        Time.timeScale     = 1f;
        
        AudioManager.SetPitch(1);
        MusicManager.SetPitch(1);
    }

    public static void Pause()
    {
        // Cancelling the pending stop leaves Unpause as the only call that restores the time scale
        // and clears _slowMoStarted.
        _instance.CancelInvoke("StopSlowMo");
        Time.timeScale = 0;
    }

    public static void Unpause()
    {
        _instance.StopSlowMo();
    }
}
