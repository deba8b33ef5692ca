/*
 * Counts every LimbController2D in the scene at Start and raises the static OnRagdollKilled event
 * once as many limb deaths have fired as there were limbs.
 */
using System;
using UnityEngine;

public class RagdollManager : MonoBehaviour
{
    private LimbController2D[] _limbs;
    private int _limbCounter;

    public static event Action OnRagdollKilled;

    private void Start()
    {
        // Find limbs
        _limbs = FindObjectsOfType<LimbController2D>();
        _limbCounter = _limbs.Length;

        foreach (LimbController2D limb in _limbs)
        {
            // Add death listener to each limb
            limb.OnDeath += () =>
                {
                    // Counts death events, not distinct limbs: with 5 limbs the fifth OnDeath
                    // raises the event, and any later one raises it again because the check is <=
                    // 0.
                    _limbCounter--;
                    if (_limbCounter <= 0)
                    {
                        OnRagdollKilled?.Invoke();
                    }
                };
        }
    }
}
