/*
 * Shows a disabled overlay whenever GameManager reports no rewarded video ready. It checks once on
 * enable and then every 3 seconds while active.
 */
using UnityEngine;

public class RewardedVideoButton : MonoBehaviour
{
    private Transform _disabledPanel;

    private bool _enabled;
    private float _acc = 0f;
    
    private void Awake()
    {
        _disabledPanel = transform.Find("DisabledPanel");
    }

    private void OnEnable()
    {
        _enabled = GameManager.IsRewardedVideoReady();
        
        if (_enabled)
            SetEnabled();
        else
            SetDisabled();
    }

    private void Update()
    {
        // Uses scaled time, so polling stops while the game is paused at time scale 0 and slows
        // during slow motion.
        _acc += Time.deltaTime;
        
        if (_acc > 3f)
        {
            _enabled = GameManager.IsRewardedVideoReady();
            _acc     = 0f;
            if (_enabled)
                SetEnabled();
            else
                SetDisabled();
        }
    }

    private void SetEnabled()
    {
        _disabledPanel.gameObject.SetActive(false);
    }

    private void SetDisabled()
    {
        _disabledPanel.gameObject.SetActive(true);
    }
}
