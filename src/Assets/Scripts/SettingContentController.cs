/*
 * Binds five settings toggles, found by name in Awake, to SettingsManager. Start copies each
 * stored value into its toggle, treating any value above 0 as on, and each public handler writes
 * its toggle back as 1 or 0. AdsEnabled has no toggle here.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingContentController : MonoBehaviour
{
    private Toggle _camShakeToggle;
    private Toggle _musicToggle;
    private Toggle _soundToggle;
    private Toggle _slowmoToggle;
    private Toggle _bloodToggle;

    private void Awake()
    {
        _camShakeToggle = transform.Find("CameraShakeToggle").GetComponent<Toggle>();
        _musicToggle    = transform.Find("MusicToggle").GetComponent<Toggle>();
        _soundToggle    = transform.Find("SoundToggle").GetComponent<Toggle>();
        _slowmoToggle   = transform.Find("SlowmoToggle").GetComponent<Toggle>();
        _bloodToggle    = transform.Find("BloodToggle").GetComponent<Toggle>();
    }

    private void Start()
    {
        // Awake runs on every scene object before any Start, so a SettingsManager present at load
        // has already filled its values. If these handlers are wired to the toggles' value-changed
        // events, setting isOn here triggers them and writes the same value back.
        _camShakeToggle.isOn = SettingsManager.GetSetting(SettingsManager.Setting.CamShakeEnabled) > 0;
        _musicToggle.isOn    = SettingsManager.GetSetting(SettingsManager.Setting.MusicEnabled) > 0;
        _soundToggle.isOn    = SettingsManager.GetSetting(SettingsManager.Setting.SoundEnabled) > 0;
        _slowmoToggle.isOn   = SettingsManager.GetSetting(SettingsManager.Setting.SlowmoEnabled) > 0;
        _bloodToggle.isOn    = SettingsManager.GetSetting(SettingsManager.Setting.BloodEnabled) > 0;
    }
    
    public void CamShakeToggle()
    {
        SettingsManager.SetSetting(SettingsManager.Setting.CamShakeEnabled, _camShakeToggle.isOn ? 1 : 0);
    }

    public void MusicToggle()
    {
        SettingsManager.SetSetting(SettingsManager.Setting.MusicEnabled, _musicToggle.isOn ? 1 : 0);
    }

    public void SoundToggle()
    {
        SettingsManager.SetSetting(SettingsManager.Setting.SoundEnabled, _soundToggle.isOn ? 1 : 0);
    }

    public void SlowmoToggle()
    {
        SettingsManager.SetSetting(SettingsManager.Setting.SlowmoEnabled, _slowmoToggle.isOn ? 1 : 0);
    }

    public void BloodToggle()
    {
        SettingsManager.SetSetting(SettingsManager.Setting.BloodEnabled, _bloodToggle.isOn ? 1 : 0);
    }
}
