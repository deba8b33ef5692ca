using UnityEngine;

/// Emits the particles of the particle system beside it where they are wanted
[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemEmitter : MonoBehaviour
{
    protected ParticleSystem _particleSystem;

    #region Unity events

    private void Awake()
    {
        _particleSystem = GetComponent<ParticleSystem>();
    }

    #endregion

    #region Public methods

    public void Emit(Vector2 pos, int amount)
    {
        transform.position = pos;
        _particleSystem.Emit(amount);
    }

    #endregion
}
