/*
 * Pushes the body each physics step with a force in its own frame. The force starts at 100 to the
 * left and is re-rolled every half second to a random x in [-100, 100) and y in [-50, 50).
 */
using UnityEngine;

public class ContinuousPhysicsMove2D : MonoBehaviour
{
	private Rigidbody2D _rb;
    private Vector2 _force;
    private float _acc;

	private void Awake()
	{
		_rb = GetComponent<Rigidbody2D>();
	}

	private void Start()
	{
		_force = Vector2.left * 100;
	}

	private void FixedUpdate()
	{
        _acc += Time.deltaTime;

        if  (_acc > 0.5)
        {
        _acc = 0;
        // The integer overload of Random.Range excludes the maximum, so x tops out at 99 and y at
        // 49.
        _force.x = Random.Range(-100, 100);
        _force.y = Random.Range(-50, 50);
        }
		_rb.AddRelativeForce(_force);
	}
}
