/*
 * Spins the body at a constant 2000 degrees per second by advancing its rotation through
 * MoveRotation on each physics step.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PhysicsRotation2D : MonoBehaviour
{
    private Rigidbody2D _rb;
    private float _torque = 2000f;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        _rb.MoveRotation(_rb.rotation + Time.fixedDeltaTime * _torque);
    }
}
