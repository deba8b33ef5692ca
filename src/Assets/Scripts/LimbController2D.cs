/*
 * Tracks the health of one ragdoll limb. Each collision from CollisionDetector2D, and each
 * explosion applied from outside, subtracts its force from health, plays feedback and pays out
 * diamonds. When health drops below zero the limb dies once: it detaches from its joint, pays a
 * bonus, triggers slow motion, raises OnDeath and destroys itself.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CollisionDetector2D))]
public class LimbController2D : MonoBehaviour
{
    private float _limbHealth = 1000f;

    public Color limbColor = Color.white;
    public float currencyEarnScale = 1f;

    public event Action OnDeath;

    private CollisionDetector2D _collisionDetector;
    private Joint2D    _joint;
    private Rigidbody2D _rb;
    private SpriteDamager _spriteDamager;
    private bool _death;

    private void Awake()
    {
        _collisionDetector = GetComponent<CollisionDetector2D>();
        _joint             = GetComponent<Joint2D>();
        _rb                = GetComponent<Rigidbody2D>();
        _spriteDamager     = GetComponent<SpriteDamager>();
    }

    private void OnEnable()
    {
        _collisionDetector.OnCollision += LimbCollision;
    }

    private void OnDisable()
    {
        _collisionDetector.OnCollision -= LimbCollision;
    }

    private void LimbCollision(Vector2 pos, float force)
    {
        Damage(force);
        EmitDamageParticle(pos, force);
    }

    private void EmitDamageParticle(Vector2 pos, float amount)
    {
        ParticleManager.EmitDamage(pos, (int)amount);
        // The cast applies to amount before the division. A force of 59.9 gives 59 / 20 = 2
        // diamonds, and any force under 20 earns none; with currencyEarnScale 1.5 the 2 becomes 3.
        var earn = (int) amount / 20;

        if (earn <= 0) return;
        
        ParticleManager.EmitDiamond(pos, (int)(earn * currencyEarnScale));
        EarnCurrency((int)(earn * currencyEarnScale));
    }

    private void Damage(float amount)
    {
        if (amount > 10f)
        {
            // Volume is force / 100 capped at 0.8, so a force of 50 plays at 0.5 and a force of
            // 200 plays at 0.8. Forces of 10 or less are silent and do not shake the camera.
            var vol = amount / 100f;
            vol = vol > 0.8f ? .8f : vol;
            
            AudioManager.PlayHit(vol);
            CameraManager.Shake(amount);
        }
        
        _limbHealth = _limbHealth - amount;
        // A health of exactly 0 does not kill. _death keeps the death sequence from repeating
        // before Destroy takes effect.
        if (_limbHealth < 0 && !_death)
            LimbDeath();
    }

    private void LimbDeath()
    {
        var pos = transform.position;
        ParticleManager.EmitLimbDeath(pos, 1000, limbColor);
        ParticleManager.EmitDiamond(pos, (int)(50 * currencyEarnScale));
        
        EarnCurrency((int)(50 * currencyEarnScale));
        
        TimeManager.SlowMoOneShot();
        
        AudioManager.PlayLimbRemove();
        
        if (_joint)
            _joint.enabled = false;

        _death = true;
        
        OnDeath?.Invoke();

        transform.SetParent(null);
        Destroy(gameObject);
    }

    public void AddLimbExplosionForce(Vector3 from, float expForce)
    {
        Damage(expForce);
        
        EmitDamageParticle(transform.position, expForce);
        // Calling the damager directly draws explosion damage without SpriteDamager's collision
        // cooldown or force cap.
        _spriteDamager.DrawDamageOnSprite(expForce);
    }

    private void EarnCurrency(int amount)
    {
        CurrencyManager.AddCurrency(amount);
    }
}
