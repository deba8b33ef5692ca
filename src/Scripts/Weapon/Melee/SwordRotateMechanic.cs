/*
 * Each physics step, adds a rotation to the body based on how far it moved since the previous
 * step.
 */
using UnityEngine;

public class SwordRotateMechanic : MonoBehaviour
{
    private Rigidbody2D _rb;
    private Vector2 _prevPos;

    private void Awake()
    {
        _rb = transform.GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        var changePos = _rb.position - _prevPos;
        var magnitude = changePos.magnitude * 30;
        // The result is the sign of x+y, either 1 or -1. Only movement with negative x+y gives a
        // positive recoil. When x+y is zero this is 0/0, which is NaN, the check below fails, and
        // nothing rotates.
        var direction = (changePos.x + changePos.y) / Mathf.Abs(changePos.x + changePos.y);
        var recoil = magnitude * -direction;

        // The movement is scaled by 30, so a step must be longer than about 0.017 units before
        // rotation is applied.
        if (recoil > 0.5f)
        {
            _rb.MoveRotation(_rb.rotation + recoil);
        }
        
        _prevPos = _rb.position;
    }
}
