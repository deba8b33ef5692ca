/*
 * Explodes a rocket on its first collision after Activate. OnEnable clears the armed flag, so the
 * copy the launcher kept inactive starts unarmed when it is shown. The explosion pushes each body
 * within five units that has a LimbController2D, plays the explosion sound and starts the
 * ExplodeEffect.
 */
using UnityEngine;

public class RocketMechanic : MonoBehaviour
{
    private bool _active;

    private void OnEnable()
    {
        _active = false;
    }

    public void Activate()
    {
        _active = true;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (_active)
        {
            Explode();
        }
    }

    void Explode()
    {
        foreach (var col in Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), 5.0f))
        {
            var rb = col.GetComponent<Rigidbody2D>();
            if (rb && rb.GetComponent<LimbController2D>())
            {
                AddExplosionForce(rb, 100, transform.position, 30);
            }
        }

        AudioManager.PlayExplosion();
        GetComponent<ExplodeEffect>().Explode();
    }

    void AddExplosionForce(Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
    {
        var dist = body.transform.position - expPosition;
        // The falloff is linear from 1 at the center to 0 at expRadius. A body 3 units away gets
        // calc = 1 - 3/30 = 0.9, so the impulse is 100 × 0.9 = 90.
        var calc = 1f - (dist.magnitude / expRadius);
        if (calc <= 0f)
        {
            calc = 0f;
        }

        // The limb call always gets expForce × 3, which is 300 here, whatever the distance.
        body.GetComponent<LimbController2D>().AddLimbExplosionForce(transform.position, expForce * 3);
        body.AddForce(dist.normalized * expForce * calc, ForceMode2D.Impulse);
    }
}
