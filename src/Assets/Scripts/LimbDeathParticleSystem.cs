using UnityEngine;

/// Particles in the limb's colour where a limb dies
public class LimbDeathParticleSystem : ParticleSystemEmitter
{
    public void SetColor(Color color)
    {
        _particleSystem.startColor = color;
    }
}
