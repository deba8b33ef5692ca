/*
 * Displays the diamond balance followed by a sprite icon. While enabled it updates on every
 * OnCurrencyChange and plays a short shrink-back pulse each time. The currency is saved when a
 * pulse completes.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class CurrencyView : MonoBehaviour
{
    private int      _currentCurrency;
    private TextMeshProUGUI _text;
    private Vector3 _baseScale;

    private const string CurrencyIcon = "<sprite=0>";
    
    private void Awake()
    {
        _text         = GetComponent<TextMeshProUGUI>();
        _baseScale = transform.localScale;
    }

    private void Start()
    {
        _text.text = $"{CurrencyManager.GetCurrency()}{CurrencyIcon}";
    }

    private void OnEnable()
    {
        CurrencyManager.OnCurrencyChange += CurrencyChanged;
    }

    private void OnDisable()
    {
        CurrencyManager.OnCurrencyChange -= CurrencyChanged;
    }

    private void CurrencyChanged(int newCurrency)
    {
        _text.text = $"{newCurrency}{CurrencyIcon}";
        
        // Restarting cancels an unfinished pulse, so in a burst of changes only the last pulse
        // runs to the end and saves.
        StopAllCoroutines();
        StartCoroutine(StartUpdateCurrency());
    }

    private IEnumerator StartUpdateCurrency()
    {
        var acc = 0f;
        while (acc < .5f)
        {
            acc += Time.deltaTime;
            // Scale falls from 1.5x as scaled time accumulates: after 0.25 s it is 1.25x, and it
            // ends near 1.0x once 0.5 s has passed. While the time scale is 0 the pulse does not
            // advance.
            transform.localScale = _baseScale * (1.5f - acc);
            
            yield return null;
        }
        
        CurrencyManager.Save();
        
        transform.localScale = _baseScale;
    }
}
