/*
 * Exposes the player's name, vibration setting and currency as properties. Each is backed by a
 * static PersistentVariable built with a pref key and a default value. The getter and setter both
 * create the backing variable on first use, so either can come first. Only the currency setter
 * raises a change notification.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UserInfo : SingletonMB<UserInfo> {

	
    public delegate void OnCurrencyChangeEvent(int _Value);
    public OnCurrencyChangeEvent OnCurrencyChange;

    #region Name
    private const string c_DefaultName = "You";
    private const string c_NamePrefKey = "userName";
    /// <summary>
    /// Static, so all UserInfo instances share one backing variable and it outlives any single
    /// instance.
    /// </summary>
    public static PersistentVariable<string> s_PersistentNickname;
    public string Name {
        get {
            // Created on first use.
            if (s_PersistentNickname == null) {
                s_PersistentNickname = new PersistentVariable<string>(c_NamePrefKey, c_DefaultName);
            }
            return s_PersistentNickname.Value;
        }
        set {
            if (s_PersistentNickname == null) {
                s_PersistentNickname = new PersistentVariable<string>(c_NamePrefKey, c_DefaultName);
            }
            s_PersistentNickname.Value = value;
        }
    }
    #endregion

    #region Vibration
    private const bool c_DefaultVibration = true;
    private const string c_VibrationPrefKey = "vibration";
    public static PersistentVariable<bool> s_PersistentVibration;
    public bool IsVibration {
        get {
            if (s_PersistentVibration == null) {
                s_PersistentVibration = new PersistentVariable<bool>(c_VibrationPrefKey, c_DefaultVibration);
            }
            return s_PersistentVibration.Value;
        }
        set {
            if (s_PersistentVibration == null) {
                s_PersistentVibration = new PersistentVariable<bool>(c_VibrationPrefKey, c_DefaultVibration);
            }
            s_PersistentVibration.Value = value;
        }
    }
    #endregion

    #region Currency
    private const int c_DefaultCurrency = 0;
    private const string c_CurrencyPrefKey = "currency";
    public static PersistentVariable<int> s_PersistentCurrency;
    public int Currency {
        get {
            if (s_PersistentCurrency == null) {
                s_PersistentCurrency = new PersistentVariable<int>(c_CurrencyPrefKey, c_DefaultCurrency);
            }
            return s_PersistentCurrency.Value;
        }
        set {
            if (s_PersistentCurrency == null) {
                s_PersistentCurrency = new PersistentVariable<int>(c_CurrencyPrefKey, c_DefaultCurrency);
            }
            s_PersistentCurrency.Value = value;
            // Fires after the value is stored and passes the new amount. It fires on every set,
            // even when the amount is unchanged, and never for writes that go directly to
            // s_PersistentCurrency.
            if (OnCurrencyChange != null) {
                OnCurrencyChange.Invoke(value);
            }
        }
    }
    #endregion



}
