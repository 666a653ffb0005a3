using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Dalmevan.Sauce.Internal;

/// <summary>
/// Receives purchase callbacks from DalmevanSauce and grants rewards; it survives scene loads so
/// callbacks still arrive.
/// </summary>
public class IAPManager : SingletonMB<IAPManager>, IPurchaseDelegate
{
    private const string LogTag = "IAPManager";

    private const string NO_ADS = "com.example.ballmayhem.noads";
    private const string DIAMONDS_1 = "com.example.ballmayhem.diamond1";
    private const string DIAMONDS_2 = "com.example.ballmayhem.diamond2";
    private const string DIAMONDS_3 = "com.example.ballmayhem.diamond3";
    private const string DIAMONDS_4 = "com.example.ballmayhem.diamond4";
    private const string DIAMONDS_5 = "com.example.ballmayhem.diamond5";

    private bool m_Initialized;
    public bool initialized => m_Initialized;

    public delegate void OnInitSuccess();

    public event OnInitSuccess onInitSuccess;

    #region Unity Methods
    private void Awake()
    {
        // Kept across scenes, so a later scene containing another instance would create a
        // duplicate.
        DontDestroyOnLoad(gameObject);

        Debug.Log("Registering delegate");
        // Registration also starts IAP initialisation; results come back through the delegate
        // methods below.
        DalmevanSauce.RegisterPurchaseDelegate(this); // initialize the IAP
    }
    #endregion

    #region Public Methods
    /**
     * Called when the user buys a product in the shop
     * Starts the purchase sequence
     */
    public void Purchase(string _ProductId)
    {
        DalmevanLog.Log(LogTag, "Purchasing " + _ProductId + "...");
        DalmevanSauce.Purchase(_ProductId);
    }
    
    #endregion

    #region Delegate Methods
    
    /**
     * Called when IAP successfully initializes
     */
    public void OnInitializeSuccess()
    {
        DalmevanLog.Log(LogTag, "IAP Initialized");

        m_Initialized = true;

        // Listeners subscribing after this point are not called, so they must check initialized.
        if (onInitSuccess != null) onInitSuccess();
    }

    /**
     * Called when IAP initializing fails
     */
    public void OnInitializeFailure(InitializationFailureReason reason)
    {
        // m_Initialized stays false, so Purchase still calls through but nothing marks the store
        // ready.
        DalmevanLog.Log(LogTag, "IAP Initialization failed");
    }

    /**
     * Called when a purchase is successfully complete
     * Product entitlement should be granted here
     */
    public void OnPurchaseComplete(string productId)
    {
        // An unknown product id grants nothing and shows no reward or failure.
        if (productId.Equals(NO_ADS))
        {
            DalmevanSauce.EnablePremium();
            SingletonMB<RewardView>.Instance.SetNoAds();
        }
        else if (productId.Equals(DIAMONDS_1))
        {
            // Amounts are fixed here per product; both the balance and the reward popup must use
            // the same value.
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(450);
            SingletonMB<RewardView>.Instance.SetReward(450);
        }
        else if (productId.Equals(DIAMONDS_2))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(1050);
            SingletonMB<RewardView>.Instance.SetReward(1050);
        }
        else if (productId.Equals(DIAMONDS_3))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(2250);
            SingletonMB<RewardView>.Instance.SetReward(2250);
        }
        else if (productId.Equals(DIAMONDS_4))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(7500);
            SingletonMB<RewardView>.Instance.SetReward(7500);
        }
        else if (productId.Equals(DIAMONDS_5))
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(17500);
            SingletonMB<RewardView>.Instance.SetReward(17500);
        }
    }

    /**
     * Called when a purchase fails
     * At this point, you can tell your users that the purchase failed
     */
    public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
    {

        DalmevanLog.LogW(LogTag, $"Error while purchasing. Bundle id provided: {productId}, reason: {reason}");
        // The failure popup appears for every reason, including a user cancellation.
        SingletonMB<RewardView>.Instance.SetFailed();
    }
    #endregion
}
