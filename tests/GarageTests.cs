/*
 * Drives the garage scene through its public handlers and checks the user data, texts, panels and
 * sounds that result. A new game starts with 500 coins and car 0 unlocked. Coin purchases settle
 * at once, while billed purchases wait for SDKManager.AnswerPaid, which calls back the last buyer.
 * Paint and wheel changes are also triggered by posting their notification names with an item as
 * sender.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    static Garage Open()
    {
        Load("Garage");
        return Garage.garage;
    }

    static InfoWindowsCtrl MessageBox()
    {
        // FindObjectsOfType(true) also finds inactive objects, so the box is found even when
        // closed; it returns null when the box is inactive, letting tests assert whether it is
        // open.
        var box = Object.FindObjectsOfType<InfoWindowsCtrl>(true)[0];
        return box.gameObject.activeSelf ? box : null;
    }

    [Fact]
    public void OpenShowsTheSavedCarsPage()
    {
        var garage = Open();
        // On a fresh game car 0 is shown and unlocked, at upgrade level 0 with a 200-coin upgrade,
        // three paints and two wheels.
        Assert.True(garage.carShows[0].activeSelf);
        Assert.False(garage.carShows[1].activeSelf);
        Assert.False(Shown("CarLock"));
        Assert.Equal("100/120", garage.speedInfo.valueText.text);
        Assert.Equal("50/60", garage.handingInfo.valueText.text);
        Assert.Equal("200", garage.upgradeNeedMoney.text);
        Assert.Equal(3, garage.paints.itemlist.Count);
        Assert.Equal(2, garage.wheels.itemlist.Count);
        Assert.True(Shown("UpgradeButton"));
    }

    [Fact]
    public void SavedCarIsSelectedAndAnUnknownKeyLeavesCar0()
    {
        // The saved key "Bus2" selects index 1, a locked car; a key that matches no car leaves the
        // selection at 0.
        User.nowcar = "Bus2";
        Assert.Equal(1, Open().nowCar);
        Assert.True(Shown("CarLock"));
        User.nowcar = "NoSuchBus";
        Assert.Equal(0, Open().nowCar);
    }

    [Fact]
    public void BrowsingClampsAtBothEndsAndFollowsCarClicks()
    {
        var garage = Open();
        // OnLeft at car 0 stays at 0; after the click on car item 1, OnRight leaves nowCar at 1,
        // and its stats (120/145) replace car 0's.
        garage.OnLeft();
        Assert.Equal(0, garage.nowCar);
        garage.carls.itemlist[1].OnClick();
        garage.OnRight();
        Assert.Equal(1, garage.nowCar);
        Assert.True(garage.carShows[1].activeSelf);
        Assert.Equal("120/145", garage.speedInfo.valueText.text);
        garage.OnLeft();
        Assert.Equal("100/120", garage.speedInfo.valueText.text);
    }

    [Fact]
    public void CoinsBuyALockedCar()
    {
        var garage = Open();
        // 1500 coins minus the 1000 price shown on the unlock panel leaves 500; the panel also
        // shows the 1.99 billed price.
        User.money = 1500;
        garage.carls.itemlist[1].OnClick();
        var unlock = garage.carls.unlockItem;
        Assert.True(unlock.gameObject.activeSelf);
        Assert.Equal("1000", unlock.moneyText.text);
        Assert.Equal("1.99", unlock.realMoneyText.text);
        unlock.OnCoinBuy();
        // The test waits 0.3 s before checking that the lock and unlock panel are gone.
        Run(0.3f);
        Assert.Equal(500, User.money);
        Assert.True(garage.GetNowCar().isunlcok);
        Assert.False(Shown("CarLock"));
        Assert.False(unlock.gameObject.activeSelf);
        Assert.Contains("Buy", MasterAudio.sounds);
    }

    [Fact]
    public void TooFewCoinsForACarAnUpgradeOrAPaintShowTheMessageBoxAndDeductNothing()
    {
        var garage = Open();
        // With 50 coins each purchase fails: the car costs 1000, the upgrade 200 and the paint
        // 100. The car message starts "not enough cash!" and the paint message "Not enough cash!",
        // and StartsWith is case-sensitive, so the two are told apart.
        User.money = 50;
        garage.carls.itemlist[1].OnClick();
        garage.carls.unlockItem.OnCoinBuy();
        Assert.StartsWith("not enough cash!", MessageBox().infoText.text);
        Assert.False(garage.GetNowCar().isunlcok);
        // OnYes opens the shop and closes the box; OnNo closes it without opening the shop.
        MessageBox().OnYes();
        Assert.True(Shown("Shop"));
        Assert.Null(MessageBox());
        // Back on car 0, which is unlocked, the upgrade is what fails.
        garage.OnLeft();
        garage.OnClickUpdate();
        Assert.NotNull(MessageBox());
        Assert.Equal(0, garage.GetNowCar().nowLevel);
        MessageBox().OnNo();
        garage.PaintClick();
        garage.paints.itemlist[1].OnClick();
        garage.paints.unlockItem.OnCoinBuy();
        Assert.StartsWith("Not enough cash!", MessageBox().infoText.text);
        Assert.False(garage.paints.itemlist[1].data.isunlcok);
        Assert.Equal(50, User.money);
    }

    [Fact]
    public void BillingAnswersUnpaidUntilATestPaysThenUnlocksOrFullyUpgrades()
    {
        var garage = Open();
        // OnFullUpdate only bills; the level stays 0 until AnswerPaid, which takes it straight to
        // 5 and hides the upgrade button.
        garage.OnFullUpdate();
        Assert.Equal(0, garage.GetNowCar().nowLevel);
        SDKManager.Instance().AnswerPaid();
        Run(0.3f);
        Assert.Equal(5, garage.GetNowCar().nowLevel);
        Assert.False(Shown("UpgradeButton"));
        garage.OnRight();
        // The billed key for car 1 is "bus2_unlock". The car unlocks only when paid, and the paid
        // answer also closes interstitials for good, while the coins stay at 500.
        garage.OnRealMoneyBuy();
        Assert.Equal("bus2_unlock", SDKManager.Instance().billed[^1]);
        Assert.False(garage.GetNowCar().isunlcok);
        SDKManager.Instance().AnswerPaid();
        Assert.True(garage.GetNowCar().isunlcok);
        Assert.True(SDKManager.Instance().interstitialsClosed);
        Assert.Equal(500, User.money);
    }

    [Fact]
    public void CoinsUpgradeTheCarUpToLevel5()
    {
        var garage = Open();
        // One coin upgrade: 500 - 200 = 300 coins, level 1, speed 100 → 104 of 120. From level 4
        // the first click pays 200 (300 → 100) and reaches 5; the second leaves level and coins
        // unchanged.
        garage.OnClickUpdate();
        Assert.Equal(300, User.money);
        Assert.Equal(1, garage.GetNowCar().nowLevel);
        Assert.Equal("104/120", garage.speedInfo.valueText.text);
        Assert.Contains("WheelUpdate", MasterAudio.sounds);
        garage.GetNowCar().nowLevel = 4;
        garage.OnClickUpdate();
        garage.OnClickUpdate();
        Assert.Equal(5, garage.GetNowCar().nowLevel);
        Assert.Equal(100, User.money);
    }

    [Fact]
    public void ARewardAdUpgradesOneLevel()
    {
        var garage = Open();
        // The reward ad plays through at once, so the upgrade is free: level 1, coins still 500.
        garage.upgradeReward.OnClick();
        Assert.Equal(1, garage.GetNowCar().nowLevel);
        Assert.Equal(500, User.money);
    }

    [Fact]
    public void PaintsAreBoughtWatchedForAndApplied()
    {
        var garage = Open();
        garage.PaintClick();
        // ChangeImage index 1 is the paint tab's panel; item 0, the current paint, shows its
        // selection image.
        Assert.True(Object.FindObjectsOfType<ChangeImage>(true)[1].panel.activeSelf);
        Assert.True(garage.paints.itemlist[0].SelectImage.gameObject.activeSelf);
        // Paint 1 costs 100 (500 → 400) and is applied as PaintRed; paint 2 is gained by the ad,
        // so coins stay at 400.
        garage.paints.itemlist[1].OnClick();
        var unlock = garage.paints.unlockItem;
        Assert.Equal("100", unlock.moneyText.text);
        Assert.True(unlock.watchAdButton.gameObject.activeSelf);
        unlock.OnCoinBuy();
        Assert.Equal(400, User.money);
        Assert.Equal("PaintRed", garage.GetNowCar().nowpaint.Key);
        Assert.True(garage.paints.itemlist[1].data.isunlcok);
        garage.paints.itemlist[2].OnClick();
        unlock.watchAdButton.OnClick();
        Assert.Equal("PaintBlue", garage.GetNowCar().nowpaint.Key);
        Assert.Equal(400, User.money);
        // Clicking an unlocked paint applies it without a charge.
        garage.paints.itemlist[0].OnClick();
        Assert.Equal("PaintWhite", garage.GetNowCar().nowpaint.Key);
        // The ChangeColor notification with item 1 as sender reapplies that item's paint; the test
        // expects four Paint sounds over all these steps.
        NotificationCenter.DefaultCenter.PostNotification(garage.paints.itemlist[1], "ChangeColor");
        Assert.Equal("PaintRed", garage.GetNowCar().nowpaint.Key);
        Assert.Equal(4, MasterAudio.sounds.FindAll(s => s == "Paint").Count);
    }

    [Fact]
    public void WheelsAreWatchedForAndApplied()
    {
        var garage = Open();
        garage.WheelClick();
        garage.wheels.itemlist[1].OnClick();
        // The ad unlocks and applies Wheel2; a ChangeWheel notification from item 0 switches back
        // to Wheel1.
        garage.wheels.unlockItem.watchAdButton.OnClick();
        Assert.Equal("Wheel2", garage.GetNowCar().nowwheel.Key);
        NotificationCenter.DefaultCenter.PostNotification(garage.wheels.itemlist[0], "ChangeWheel");
        Assert.Equal("Wheel1", garage.GetNowCar().nowwheel.Key);
        // The sound list is cleared so that only the sounds of ChangeBoard remain: exactly one
        // WheelUpdate.
        MasterAudio.sounds.Clear();
        NotificationCenter.DefaultCenter.PostNotification(garage.wheels.itemlist[0], "ChangeBoard");
        Assert.Equal(new[] { "WheelUpdate" }, MasterAudio.sounds);
    }

    [Fact]
    public void TabsSwitchAndLockedCarsIgnoreTheirTabsAndPlay()
    {
        var garage = Open();
        // ChangeImage index 3 is the upgrade tab's panel and index 0 the car tab's.
        var upgrade = Object.FindObjectsOfType<ChangeImage>(true)[3];
        garage.UpgardeClick();
        Assert.True(upgrade.panel.activeSelf);
        garage.CarClick();
        Assert.False(upgrade.panel.activeSelf);
        // On locked car 1 the upgrade, paint and wheel tabs are ignored, so the car panel stays
        // open; Play opens no level select and the saved car stays "Bus1".
        garage.OnRight();
        garage.UpgardeClick();
        garage.PaintClick();
        garage.WheelClick();
        Assert.True(Object.FindObjectsOfType<ChangeImage>(true)[0].panel.activeSelf);
        garage.Play();
        Run(0.3f);
        Assert.False(Shown("LevelSelect"));
        Assert.Equal("Bus1", User.nowcar);
    }

    [Fact]
    public void PlayOpensTheLevelSelectOrEntersFreeMode()
    {
        var garage = Open();
        // Opening the level select shows unlockbg and hides the first level object; OnBack
        // reverses both after 0.3 s.
        var levelObject = TestWindow.test.levelObjects[0];
        garage.Play();
        Assert.True(Shown("LevelSelect"));
        Assert.True(Shown("unlockbg"));
        Assert.False(levelObject.activeSelf);
        garage.OnBack();
        Run(0.3f);
        Assert.False(Shown("LevelSelect"));
        Assert.False(Shown("unlockbg"));
        Assert.True(levelObject.activeSelf);
        // With level 2 unlocked and free mode on, Play skips the level select: the scene goes to
        // "Loading" and one frame later to "ingame".
        Main.Singleton().GetNowLevelData(2).isunlcok = true;
        ModeInfo.GetSingleton().SetFreeMode(true);
        garage.Play();
        Assert.Equal("Loading", Application.loadedLevelName);
        Run(0.1f);
        Assert.Equal("ingame", Application.loadedLevelName);
    }

    [Fact]
    public void BackLeavesForTheCoverWhenNoWindowIsOpen()
    {
        Open().OnBack();
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void CoinsAreCreditedAndTheBuyButtonsShakeBackToScale1()
    {
        var garage = Open();
        // 100 coins credited give 600 and show the animoney effect, hidden again by 0.8 s.
        garage.gainCoins(100);
        Assert.Equal(600, User.money);
        Assert.True(Shown("animoney"));
        garage.ShakeTwoUnlockButtons();
        // At 0.2 s the shake is mid-swing; by 1.2 s both buttons are back at scale one, because
        // the shake's (1 - p) factor is 0 at the end.
        Run(0.2f);
        Assert.NotEqual(Vector3.one, garage.buyButton2.transform.localScale);
        Run(0.6f);
        Assert.False(Shown("animoney"));
        Run(0.4f);
        Assert.Equal(Vector3.one, garage.buyButton.transform.localScale);
        Assert.Equal(Vector3.one, garage.buyButton2.transform.localScale);
    }
}
