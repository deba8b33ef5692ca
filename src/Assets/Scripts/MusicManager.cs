/*
 * Keeps one static AudioSource, taken from the first instance to wake, and starts or stops it when
 * the MusicEnabled setting changes. SetPitch lets other code change the music's pitch through that
 * shared source.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    private static AudioSource _audioSource;

    #region Unity events

    private void Awake()
    {
        // Only the first instance's source is kept, so later copies control that same source
        // instead of their own.
        if (!_audioSource)
        {
            _audioSource = GetComponent<AudioSource>();
        }
    }

    #endregion

    private void OnEnable()
    {
        SettingsManager.OnSettingChanged += SettingChanged;
    }

    private void OnDisable()
    {
        SettingsManager.OnSettingChanged -= SettingChanged;
    }

    private void SettingChanged(SettingsManager.Setting setting, int value)
    {
        if (setting.Equals(SettingsManager.Setting.MusicEnabled))
        {
            SetMusicEnabled(value > 0);
        }
    }

    #region Static methods

    public static void SetPitch(float pitch)
    {
        _audioSource.pitch = pitch;
    }

    #endregion

    private void SetMusicEnabled(bool value)
    {
        if (value)
        {
            _audioSource.Play();
            return;
        }
        
        _audioSource.Stop();
    }
}
