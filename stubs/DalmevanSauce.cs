// Stand-in for DalmevanSauce (the publisher's SDK: ads, purchases, analytics, cohorts): a plain stand-in that prints each call; ads "play" at once and billing answers unpaid.
using System;
using System.Collections.Generic;
using System.Text;
using Dalmevan.Sauce.Internal;
using UnityEngine;
using UnityEngine.Purchasing;

public static class DalmevanSauce
{
    #region Test hooks (not SDK)
    /// <summary>What the next ShowRewardedVideo reports to its callback (the start's "close video" or a test may set it false).</summary>
    public static bool RewardedVideoWatched = true;
    #endregion

    private static IPurchaseDelegate s_PurchaseDelegate;
    private static bool s_IsPremium;

    #region Cohort
    /// <summary>The cohort RemoteManager chose; "" when there is no RemoteManager or no cohort.</summary>
    public static string GetPlayerCohort()
    {
        if (RemoteManager.instance == null || RemoteManager.instance.actualCohort == null)
            return "";
        return RemoteManager.instance.actualCohort;
    }
    #endregion

    #region Ads
    public static void ShowBanner()
    {
        Debug.Log("[Sauce] ShowBanner");
    }

    public static void ShowCrossPromo()
    {
        Debug.Log("[Sauce] ShowCrossPromo");
    }

    public static void HideCrossPromo()
    {
        Debug.Log("[Sauce] HideCrossPromo");
    }

    /// <summary>The interstitial "closes" at once: the callback runs before this returns.</summary>
    public static void ShowInterstitial(Action callback = null)
    {
        Debug.Log("[Sauce] ShowInterstitial");
        if (callback != null)
            callback();
    }

    /// <summary>The video "ends" at once: the callback gets RewardedVideoWatched before this returns; the one after is watched.</summary>
    public static void ShowRewardedVideo(Action<bool> callback)
    {
        bool watched = RewardedVideoWatched;
        RewardedVideoWatched = true;
        Debug.Log("[Sauce] ShowRewardedVideo watched=" + watched);
        callback(watched);
    }
    #endregion

    #region Analytics and game events
    public static void OnGameStarted()
    {
        Debug.Log("[Sauce] OnGameStarted");
    }

    public static void OnGameFinished(bool levelComplete, int score)
    {
        Debug.Log("[Sauce] OnGameFinished levelComplete=" + levelComplete + " score=" + score);
    }

    /// <summary>Prints e.g. "[Sauce] TrackCustomEvent MatchWon {MatchIndex=1, HumanScore=2}".</summary>
    public static void TrackCustomEvent(string eventName, Dictionary<string, object> parameters)
    {
        StringBuilder text = new StringBuilder("[Sauce] TrackCustomEvent ").Append(eventName).Append(" {");
        if (parameters != null)
        {
            bool first = true;
            foreach (KeyValuePair<string, object> pair in parameters)
            {
                if (!first)
                    text.Append(", ");
                text.Append(pair.Key).Append('=').Append(pair.Value);
                first = false;
            }
        }
        Debug.Log(text.Append('}').ToString());
    }

    public static void ShowGDPRSettings()
    {
        Debug.Log("[Sauce] ShowGDPRSettings");
    }
    #endregion

    #region Purchases
    /// <summary>Keeps the delegate and reports a ready store at once (OnInitializeSuccess).</summary>
    public static void RegisterPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
    {
        Debug.Log("[Sauce] RegisterPurchaseDelegate");
        s_PurchaseDelegate = purchaseDelegate;
        s_PurchaseDelegate.OnInitializeSuccess();
    }

    /// <summary>Nothing is paid here: answers OnPurchaseFailure(productId, PaymentDeclined).</summary>
    public static void Purchase(string productId)
    {
        Debug.Log("[Sauce] Purchase " + productId);
        if (s_PurchaseDelegate != null)
            s_PurchaseDelegate.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
    }

    /// <summary>Nothing was ever bought, so nothing is restored.</summary>
    public static void RestorePurchases()
    {
        Debug.Log("[Sauce] RestorePurchases");
    }

    /// <summary>
    /// For tests only (not SDK): makes a purchase succeed by calling the registered delegate's
    /// OnPurchaseComplete(productId).
    /// </summary>
    public static void SimulatePurchaseSuccess(string productId)
    {
        Debug.Log("[Sauce] SimulatePurchaseSuccess " + productId);
        s_PurchaseDelegate.OnPurchaseComplete(productId);
    }

    /// <summary>Turns premium (no ads) on for this run; nothing is saved.</summary>
    public static void EnablePremium()
    {
        Debug.Log("[Sauce] EnablePremium");
        s_IsPremium = true;
    }

    public static bool IsPremium()
    {
        return s_IsPremium;
    }
    #endregion
}
