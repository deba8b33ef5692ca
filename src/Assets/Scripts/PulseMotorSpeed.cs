/*
 * Reverses a slider joint's motor on a four-second cycle: past 2 s the speed becomes -50, and past
 * 4 s it returns to 50 and the timer restarts.
 */
using UnityEngine;

public class PulseMotorSpeed : MonoBehaviour
{
	private SliderJoint2D _joint;
	private JointMotor2D _motor;
	private bool _switch = true;
	private float _acc;

	private void Awake()
	{
		_joint = GetComponent<SliderJoint2D>();
		// JointMotor2D is a struct, so this is a copy, and changes take effect only because Update
		// assigns it back to the joint each frame.
		_motor = _joint.motor;
	}

	private void Update()
	{
		_acc += Time.deltaTime;

		if (_acc > 2f)
		{
			if (_acc > 4f && !_switch)
			{
				_motor.motorSpeed = 50;
				_switch = true;
				_acc = 0;

				return;
			}

			if (_switch)
			{
				_motor.motorSpeed = -50;
				_switch = false;
			}
		}

		_joint.motor = _motor;
	}
}
