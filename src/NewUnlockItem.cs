/*
 * Drives the single unlock panel. A caller passes the prices and the actions to run, Show stores
 * the coin action and activates the panel, and the button handlers later run what was stored. Coin
 * buys run the stored action directly. Real-money buys go through SDKManager with the stored key,
 * and the SDK calls BuySucceeded to run the paid action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The unlock panel of a locked item: its coin price, and a watch-ad button or a real-money price.
/// </summary>
public class NewUnlockItem : SDKComponent
{
    public Text moneyText;
    public Text realMoneyText;
    public GameObject realMoneyButton;
    public RewardWatchAdButton watchAdButton;
    Action coinBuy;
    Action paid;
    string key;

    public void HideButton()
    {
        gameObject.SetActive(false);
    }

    public void SetMoneyButton(string price, Action coinBuy, Action adDone)
    {
        Show(price, coinBuy, false);
        watchAdButton.finishWatchAdAction = adDone;
        // The ad path runs adDone when the watch finishes. No key or paid action is stored for it.
        watchAdButton.availableActionButton = SDKManager.Instance().WatchRewardAd;
    }

    public void SetRealMoneyButton(string price, string key, string realPrice, Action coinBuy, Action paid)
    {
        Show(price, coinBuy, true);
        this.key = key;
        this.paid = paid;
        realMoneyText.text = realPrice;
    }

    void Show(string price, Action coinBuy, bool realMoney)
    {
        this.coinBuy = coinBuy;
        moneyText.text = price;
        realMoneyButton.SetActive(realMoney);
        // Exactly one of the real-money and watch-ad buttons is shown.
        watchAdButton.gameObject.SetActive(!realMoney);
        gameObject.SetActive(true);
    }

    public void OnCoinBuy()
    {
        // Runs the action from the latest Set call, so a Set call has to come first.
        coinBuy();
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        // Runs the paid action stored by SetRealMoneyButton.
        paid();
    }
}
