/*
 * Starts the looping chainsaw sound through AudioManager when this object starts.
 */
using UnityEngine;

public class ChainsawMechanic : MonoBehaviour
{
	private void Start()
	{
		AudioManager.PlayChainsaw();
	}
}
