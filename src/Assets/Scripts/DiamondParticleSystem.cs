/// Diamond particles where diamonds are earned
public class DiamondParticleSystem : ParticleSystemEmitter
{
}
