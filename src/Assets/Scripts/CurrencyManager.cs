/*
 * Holds the diamond balance as static state shared by every caller. It is loaded from PlayerPrefs
 * in Awake, and each change is broadcast through OnCurrencyChange with the new total.
 */
using System;
using UnityEngine;

public class CurrencyManager : MonoBehaviour
{
    private static int _currentCurrency;
    public static event Action<int> OnCurrencyChange;
    
    private void Awake()
    {
        LoadCurrency();
    }

    private static void LoadCurrency()
    {
        // A missing key reads as 0, so a first run starts with no diamonds.
        _currentCurrency = PlayerPrefs.GetInt("DiamondCurrency");
    }

    private static void SaveCurrency()
    {
        PlayerPrefs.SetInt("DiamondCurrency", _currentCurrency);
        PlayerPrefs.Save();
    }

    public static void Save()
    {
        SaveCurrency();
    }

    public static void AddCurrency(int amount)
    {
        // Adding only raises the event. The new total is stored when Save is next called, for
        // example when CurrencyView finishes its pulse.
        _currentCurrency += amount;
        OnCurrencyChange?.Invoke(_currentCurrency);
    }

    public static bool RemoveCurrency(int amount)
    {
        // Spending more than the balance is refused with no change, and spending exactly the
        // balance leaves 0. A successful spend is saved at once.
        if (amount > _currentCurrency) return false;
        
        _currentCurrency -= amount;
        OnCurrencyChange?.Invoke(_currentCurrency);
        Save();
        return true;

    }

    public static int GetCurrency()
    {
        return _currentCurrency;
    }
}
