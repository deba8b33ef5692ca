/*
 * Gives camera shake through a static Shake call routed to the one surviving instance. That
 * instance jitters the main camera around the position recorded in Start. A shake applies a fresh
 * random offset every 0.01 s for 0.1 s and then snaps the camera back. The CamShakeEnabled setting
 * is read anew on each call.
 */
using UnityEngine;

/// Singleton camera effect manager
public class CameraManager : MonoBehaviour
{
    // Private
    private static CameraManager _instance;
    private static Camera _camera;
    private static Vector3 _originalPosition;
    private float shakeAmt;

    #region Unity events

    private void Awake()
    {
        // Setup camera
        _camera = Camera.main;

        // Singleton
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        _originalPosition = _camera.transform.position;
    }

    #endregion

    #region Static methods

    public static void Shake(float amount)
    {
        // Stopping first cancels any shake already running and restores the rest position, so
        // overlapping calls restart the shake instead of stacking.
        _instance.StopShake();

        // Check if enabled
        if (SettingsManager.GetSetting(SettingsManager.Setting.CamShakeEnabled) > 0)
        {
            _instance.StartShake(amount);
        }
    }

    #endregion

    #region Private methods

    private void StartShake(float amount)
    {
        // Scales the caller's amount down, so an amount of 50 becomes 0.05 world units.
        shakeAmt = amount * 0.001f;
        InvokeRepeating(nameof(CameraShake), 0, 0.01f);
        Invoke(nameof(StopShake), 0.1f);
    }

    private void CameraShake()
    {
        // Resetting before offsetting keeps each jitter relative to the rest position, so the
        // offsets never accumulate.
        _camera.transform.position = _originalPosition;

        if (shakeAmt > 0)
        {
            // X spans -shakeAmt to +shakeAmt, but Y only spans 0 to shakeAmt/2, so the camera
            // never dips below rest; with shakeAmt 0.05, x falls within ±0.05 and y within 0 to
            // 0.025.
            float quakeAmtX = Random.value * shakeAmt * 2 - shakeAmt;
            float quakeAmtY = Random.value * shakeAmt / 2;

            var camTransform = _camera.transform;
            var pos = camTransform.position;
            pos.x += quakeAmtX;
            pos.y += quakeAmtY;
            camTransform.position = pos;
        }
    }

    private void StopShake()
    {
        CancelInvoke("CameraShake");
        _camera.transform.position = _originalPosition;
    }

    #endregion
}
