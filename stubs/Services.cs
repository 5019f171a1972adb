// Stand-ins for the game's ad, billing and rate-me services: no ad is shown and nothing is
// charged. Interstitials and bills are recorded and printed; billing answers unpaid, and only a
// test's own call to AnswerPaid makes it call the buyer back; a reward ad plays through.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKManager
{
    static SDKManager instance = new SDKManager();
    public int interstitials;
    public bool interstitialsClosed;
    public List<string> billed = new List<string>();
    SDKComponent buyer;

    public enum InterstitialAdsType
    {
        InterstitialHouseAd,
    }

    public static SDKManager Instance()
    {
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (!interstitialsClosed)
        {
            interstitials++;
            Console.WriteLine("Ad: interstitial " + type);
        }
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        interstitialsClosed = true;
    }

    public void BillItem(SDKComponent buyer, string key)
    {
        this.buyer = buyer;
        billed.Add(key);
        Console.WriteLine("Billing: " + key + " not paid");
    }

    // For tests only: the pending bill is answered paid.
    public void AnswerPaid()
    {
        buyer.BuySucceeded();
    }

    public void WatchRewardAd(RewardWatchAdButton button)
    {
        Console.WriteLine("Ad: reward ad watched");
        button.finishWatchAdAction();
    }
}

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }
}

public class RewardWatchAdButton : MonoBehaviour
{
    public Action finishWatchAdAction;
    public Action<RewardWatchAdButton> availableActionButton;

    public void OnClick()
    {
        availableActionButton(this);
    }
}

// No rating prompt here: the level is reported done at once.
public class RatemeLevelHandler
{
    static RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance()
    {
        return instance;
    }

    public void CompleteLevel(string level, Action done)
    {
        done();
    }
}
