/// Blood particles where a limb is hit
public class DamageParticleSystem : ParticleSystemEmitter
{
}
