/*
 * After acc passes time, pushes every body within radius that carries a LimbController2D, plays
 * the explosion sound and starts the ExplodeEffect on this object. The ExplodeEffect then destroys
 * the object 0.1 seconds later.
 */
using UnityEngine;

public class TimedExplosion : MonoBehaviour
{
    public float time = 3;
    public float explosionForce = 30;
    public float radius = 30;
    
    private AudioSource audioSource;
    private AudioClip clip;
    private float acc = 0;

    void Start()
    {
    }

    void Update()
    {
        acc += Time.deltaTime;
        if (acc > time)
        {
            Explode();
            acc = 0;
        }
    }
    

    void Explode()
    {
        // The same radius is used for the search and the falloff. A collider near the edge whose
        // transform lies farther out gets calc clamped to zero.
        foreach (var col in Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y), radius))
        {
            var rb = col.GetComponent<Rigidbody2D>();
            if (rb && rb.GetComponent<LimbController2D>())
            {
                AddExplosionForce(rb, explosionForce, transform.position, radius);
            }
        }

        AudioManager.PlayExplosion();
        GetComponent<ExplodeEffect>().Explode();
    }
    
    void AddExplosionForce(Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
    {
        var dist = body.transform.position - expPosition;
        // With the default radius 30, a body 12 units away gets calc = 1 - 12/30 = 0.6, so the
        // impulse is 30 × 0.6 = 18 away from the center. The limb call gets a flat 90.
        var calc = 1f - (dist.magnitude / expRadius);
        if (calc <= 0f)
        {
            calc = 0f;
        }
        
        body.GetComponent<LimbController2D>().AddLimbExplosionForce(transform.position, expForce * 3);
        body.AddForce(dist.normalized * expForce * calc, ForceMode2D.Impulse);
    }
}
