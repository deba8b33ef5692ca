/*
 * Copies the inspector-assigned clips into static fields in Awake so that any code can play sounds
 * through static methods without holding a reference. All sounds go through the one AudioSource on
 * this object. Short effects use PlayOneShot so they can overlap, while the machinegun and
 * chainsaw set the source's own clip and loop it, so starting one replaces the other. A static
 * flag, toggled by the SoundEnabled setting event, gates every play method, and hit sounds are
 * rate-limited by a timer that Update advances.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    // Exposure
    public AudioClip[] hitSounds;
    public AudioClip limbRemovedSound;
    public AudioClip explosion;
    public AudioClip pistol;
    public AudioClip assaultRifle;
    public AudioClip shotgun;
    public AudioClip machinegun;
    public AudioClip chainsaw;
    
    // Static
    private static bool _audioEnabled = true;
    private static AudioClip[] _hitSounds;
    private static AudioClip _limbRemoveSound;
    private static AudioClip _explosion;
    private static AudioClip _pistol;
    private static AudioClip _assaultRifle;
    private static AudioClip _shotgun;
    private static AudioClip _machinegun;
    private static AudioClip _chainsaw;
    /// <summary>
    /// Shared by every static method, so Awake must have run before any of them is called.
    /// </summary>
    private static AudioSource _audioSource;
    /// <summary>
    /// Seconds since the last hit sound played; Update adds frame time and PlayHit resets it to
    /// zero.
    /// </summary>
    private static float _acc;

    #region Unity events

    private void Awake()
    {
        _hitSounds = hitSounds;
        _limbRemoveSound = limbRemovedSound;
        _audioSource = GetComponent<AudioSource>();

        _explosion = explosion;
        _pistol = pistol;
        _assaultRifle = assaultRifle;
        _shotgun = shotgun;
        _machinegun = machinegun;
        _chainsaw = chainsaw;
    }

    /// <summary>
    /// Subscription is paired with the removal in OnDisable so a disabled manager stops receiving
    /// setting changes.
    /// </summary>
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
        // Any value above zero counts as enabled, so 1 turns sound on and 0 turns it off.
        if (setting.Equals(SettingsManager.Setting.SoundEnabled))
        {
            SetAudioEnabled(value > 0);
        }
    }

    #endregion

    #region Static methods

    public static void PlayHit(float volume)
    {
        if (!_audioEnabled) return;

        // Minimum time between hit sounds
        if (_acc < 0.2f) return;

        // Play sound
        int index = Random.Range(0, 4);
        // Random.Range with int arguments excludes the maximum, so index is 0 to 3 and hitSounds
        // needs at least four clips.
        AudioClip clip = _hitSounds[index];
        // A dropped call does not reset the timer: after a hit plays at 0 s, a call at 0.1 s is
        // skipped and a call at 0.25 s plays.
        _audioSource.PlayOneShot(clip, volume);

        // Reset acc
        _acc = 0;
    }

    public static void PlayExplosion()
    {
        if (!_audioEnabled) return;

        _audioSource.PlayOneShot(_explosion);
    }

    public static void PlayPistol()
    {
        if (!_audioEnabled) return;

        // Each shot's volume is picked between 60% and full so that repeated shots vary.
        _audioSource.PlayOneShot(_pistol, Random.Range(0.6f, 1f));
    }

    public static void PlayAssaultRifle()
    {
        if (!_audioEnabled) return;

        _audioSource.PlayOneShot(_assaultRifle, Random.Range(0.6f, 1.0f));
    }

    public static void PlayShotgun()
    {
        if (!_audioEnabled) return;

        _audioSource.PlayOneShot(_shotgun, Random.Range(0.6f, 1.0f));
    }

    public static void PlayMachinegun()
    {
        if (!_audioEnabled) return;

        // Assigning a clip and calling Play replaces whatever the source was looping, so the
        // machinegun and chainsaw loops cannot run together.
        _audioSource.clip = _machinegun;
        _audioSource.loop = true;
        _audioSource.Play();
    }

    public static void PlayChainsaw()
    {
        if (!_audioEnabled) return;

        _audioSource.clip = _chainsaw;
        _audioSource.loop = true;
        _audioSource.Play();
    }

    public static void SetPitch(float pitch)
    {
        // Pitch applies to the whole source, so it changes one-shots and loops alike, and it is
        // set even while audio is disabled.
        _audioSource.pitch = pitch;
    }

    public static void PlayLimbRemove()
    {
        if (!_audioEnabled) return;

        _audioSource.PlayOneShot(_limbRemoveSound);
    }

    private void Update()
    {
        // Uses scaled frame time, so when Time.timeScale is lowered the hit cooldown lasts longer
        // in real time.
        _acc += Time.deltaTime;
    }

    private void SetAudioEnabled(bool value)
    {
        _audioEnabled = value;
    }

    #endregion
}
