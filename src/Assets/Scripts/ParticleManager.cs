/*
 * Finds the damage, diamond and limb-death particle systems in the scene on Awake and exposes
 * static emit calls, so callers need no references. Only damage particles respect the BloodEnabled
 * setting, which is cached in a static flag updated from the settings event.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
    /// <summary>
    /// Being static, it keeps its value across scene reloads, unlike the particle-system
    /// references, which are found again on each Awake.
    /// </summary>
    private static bool _bloodEnabled = true;
    
    // Static particle systems
    private static DamageParticleSystem _damageParticleSystem;
    private static DiamondParticleSystem _diamondParticleSystem;
    private static LimbDeathParticleSystem _limbDeathParticleSystem;

    private void Awake()
    {
        _damageParticleSystem = FindObjectOfType<DamageParticleSystem>();
        _diamondParticleSystem = FindObjectOfType<DiamondParticleSystem>();
        _limbDeathParticleSystem = FindObjectOfType<LimbDeathParticleSystem>();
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
        if (setting.Equals(SettingsManager.Setting.BloodEnabled))
        {
            _bloodEnabled = value > 0;   
        }
    }

    #region Public methods

    public static void EmitDamage(Vector2 pos, int amount)
    {
        // Check blood setting
        if (_bloodEnabled)
        {
            // Diamond and limb-death particles skip this check, so turning blood off hides only
            // damage particles.
            _damageParticleSystem.Emit(pos, amount);
        }
    }

    public static void EmitDiamond(Vector2 pos, int amount)
    {
        _diamondParticleSystem.Emit(pos, amount);
    }

    public static void EmitLimbDeath(Vector2 pos, int amount, Color color)
    {
        _limbDeathParticleSystem.SetColor(color);
        _limbDeathParticleSystem.Emit(pos, amount);
    }

    #endregion
}
