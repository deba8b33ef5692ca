using System;
using UnityEngine;

/// Attach this component to a rigidbody to detect collisions with correct layer masks
[RequireComponent(typeof(Rigidbody2D))]
public class CollisionDetector2D : MonoBehaviour
{
    public LayerMask LayerMask;

    // Attachable event
    public event Action<Vector2, float> OnCollision;

    #region Unity events

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Check rigidbody exists and layermask is correct
        if (collision.rigidbody && LayerMask == (LayerMask | (1 << collision.gameObject.layer)))
        {
            // Calculate collision details
            Vector2 hitPosition = collision.contacts[0].point;
            // Relative speed times the other body's mass, e.g. 3 × 2 = 6.
            var impulse = collision.relativeVelocity.magnitude * collision.rigidbody.mass;

            // Trigger events
            OnCollision?.Invoke(hitPosition, impulse);
        }
    }

    #endregion
}
