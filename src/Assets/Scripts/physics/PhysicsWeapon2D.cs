/*
 * Moves the rigidbody's center of mass to the local position of a child named CenterOfMass, which
 * must exist or Awake throws.
 */
using UnityEngine;

public class PhysicsWeapon2D : MonoBehaviour
{
    private Rigidbody2D _rb;
    private Vector2 _centerOfMass;

	private void Awake()
	{
		_rb = GetComponent<Rigidbody2D>();
        _centerOfMass = transform.Find("CenterOfMass").localPosition;
    }

	private void Start()
	{
        _rb.centerOfMass = _centerOfMass;
	}
}
