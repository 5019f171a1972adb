/*
 * Drives the garage screen, where the player browses cars, unlocks them and upgrades them, and
 * picks paint and wheels. Start loads every car record of the Car schema, creates one display
 * model per car and selects the car saved in user data. nowCar indexes both cars and carShows and
 * is the shared selection; item buttons change it and then call FreshPage, which redraws the
 * model, lock overlay, part lists, stat bars and upgrade button. Purchases go through coins,
 * reward ads or SDK billing, whose success callback is BuySucceeded, and part changes are
 * announced with the FreashPartyBusSurface notification. The static garage field lets item buttons
 * reach the current instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using GameDataEditor;

public class Garage : SDKComponent
{

    public int nowCar;
    public Transform busSpace;
    public Transform ccamera;
    public Button rightButton;
    public Button leftButton;
    public Image rightImage;
    public Image leftImage;
    public Color disableColor;
    public Color enableColor;


    /// <summary>
    /// Car records in schema key order. Their positions match carShows and the indices handed to
    /// the car list.
    /// </summary>
    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();

    public Text carNeedMoney;

    public Text CarNeedRealMoneyText;

    public float maxSpeedValue;
    public ImageSlot speedInfo;
    public float maxHandingValue;
    public ImageSlot handingInfo;

    //升级
    public Text upgradeNeedMoney;
    public Text fullyUpgradeNeedRealMoneyText;

    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public ItemListCtrl borads;
    public ItemListCtrl carls;

    /// <summary>
    /// Tracks whether the lock overlay is shown, so hide tweens and camera resets fire only on a
    /// change of lock state.
    /// </summary>
    bool isnowPageLock;
    public GameObject daily;
    public string[] carsName;

    public Text motorNameText;
    public Sprite[] carsNameSprite;
    public Image carsNameImage;

    public Color itemChooseColor;
    public Color itemUnchooseColor;

    public List<GameObject> carShows = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        // Published first so item buttons created below can already call back through
        // Garage.garage.
        garage = this;
        //加载车辆数据
        var keys = Main.Singleton().GetKeysBySchema("Car");
        for (int i = 0; i < keys.Count; i++)
        {
            GameDataEditor.GDECarData data;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
            cars.Add(data);
        }


        //加载车辆显示
        for (int i = 0; i < cars.Count; i++)
        {

            // Each car's display prefab is loaded from Resources under ShowBus/ and parented
            // without keeping world position. nowCar stays 0 if no key matches the saved car.
            var temp = (GameObject)Instantiate(Resources.Load("ShowBus/" + cars[i].toshow));
            temp.transform.SetParent(busSpace, false);
            carShows.Add(temp);

            if (cars[i].Key == Main.Singleton().GetUserData().nowcar)
            {
                nowCar = i;
            }
        }


        isnowPageLock = false;
        // The overlay starts hidden to match isnowPageLock being false.
        UITween.SetTweenHide("CarLock");

        carls.CreateCarList(cars, nowCar);
        CarClick();
        // The notification center is given method names, so these string names must match the
        // handler methods below.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");

        if (upgradeReward != null)
        {
            // A finished reward ad raises the current car below level 5 by exactly one level.
            upgradeReward.finishWatchAdAction = SuccessFullyUpgradeCars;
            upgradeReward.availableActionButton = OnClickWatchVideo;
        }

    }

    /// <summary>
    /// （解锁）购买成功
    /// </summary>
    public override void BuySucceeded()
    {
        // 如果未解锁
        if (!GetNowCar().isunlcok)
        {
            GetNowCar().isunlcok = true;
            carls.FreshCarData();
            FreshPage();
            carls.DefaultOnClick(nowCar);

            // 解锁成功关闭一次插屏广告
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        }
        else
        {
            // 或者购买打完算法
            GetNowCar().nowLevel = 5;
            DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
        }

        FreshPage();
    }

    /// <summary>
    /// Reward-ad callback; it does nothing once the car is at level 5.
    /// </summary>
    private void SuccessFullyUpgradeCars()
    {
        if (GetNowCar().nowLevel >= 5)
        {
            return;
        }
        GetNowCar().nowLevel++;
        DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
        FreshPage();
    }

    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }


    /// <summary>
    /// Only an unlocked car can be played. Its key is saved as the current car before either
    /// loading the game scene directly in free mode or opening level selection. The level selection
    /// callbacks show and hide the unlock background and level objects.
    /// </summary>
    public void Play()
    {
        if (GetNowCar().isunlcok == true)
        {
           Main.Singleton().GetUserData().nowcar = GetNowCar().Key;

            // 自由模式则直接进入游戏
            if (GameConfiguration.isFreeMode())
            {
                Loading.LoadScene("ingame", "Loading");
            }
            else
            {
                GameWindowInterface.OpenWindow(GameWindow.LevelSelect, false, ()=>
                {
                    UITween.SetTweenTarget("unlockbg");
                    TestWindow.test.HideLevelOBJ(true);
                }, ()=>{
                    UITween.SetTweenHide("unlockbg");
                    TestWindow.test.HideLevelOBJ(false);
                });
            }
        }


    }


    /// <summary>
    /// Notification variant of ChangeColor; it always plays the paint sound. The sender must be an
    /// ItemBuyButton.
    /// </summary>
    void ChangeColor(NotificationCenter.Notification note)
    {
        GetNowCar().nowpaint = (note.sender as ItemBuyButton).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Paint");
    }

    /// <summary>
    /// Sound plays only when isSound is true, so default selections made while lists are rebuilt stay
    /// silent.
    /// </summary>
    public void ChangeColor(ItemBuyButton item, bool isSound = false)
    {
        GetNowCar().nowpaint = item.data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

        if (isSound)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Paint");
        }
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        GetNowCar().nowwheel = (note.sender as ItemBuyButton).data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
    }


    /// <summary>
    /// Same contract as the ChangeColor overload: the new wheel is stored and announced, and the
    /// sound is optional.
    /// </summary>
    public void ChangeWheel(ItemBuyButton item, bool isSound = false)
    {
        GetNowCar().nowwheel = item.data;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");

        if (isSound)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
        }

    }

    /// <summary>
    /// Only announces the surface refresh and plays a sound. It changes no car data.
    /// </summary>
    void ChangeBoard(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
    }



    static public Garage garage;

    /// <summary>
    /// nowCar is kept within 0..cars.Count-1 by OnLeft, OnRight and the item buttons.
    /// </summary>
    public GameDataEditor.GDECarData GetNowCar()
    {
        return cars[nowCar];
    }



    /// <summary>
    /// Back first closes the top window if there is one, and leaves for the Cover scene only when
    /// nothing was closed.
    /// </summary>
    public void OnBack()
    {
        if (GameWindowInterface.CloseLastWindow())
        {
            return;
        }
        ChangeScene.StartChange("Cover");
    }



    /// <summary>
    /// Hides every display model and shows only the selected one.
    /// </summary>
    public void FreshPage()
    {

        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].gameObject.SetActive(false);
        }
        carShows[nowCar].gameObject.SetActive(true);

        //解锁
        if (cars[nowCar].isunlcok == true)
        {
            if (isnowPageLock == true)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }


        }
        else
        {

            // While the car is locked, ResetCamera is posted only on the step from unlocked to
            // locked, not on every refresh.
            UITween.ShowTween("CarLock");

            if (isnowPageLock == false)
            {
                //回到正面
                NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
                isnowPageLock = true;
            }
        }

        //刷新属性
        paints.CreateList(cars[nowCar].paint_list);
        wheels.CreateList(cars[nowCar].wheel_list);

        upgradeNeedMoney.text = string.Empty + GetNowCar().upDateMoney;
        // Stats are linear in level with a cap at level 5. For example, speed 10, speedAdd 2 and
        // nowLevel 3 give a current speed of 16 against a maximum of 20, and the bar is scaled by
        // maxSpeedValue.
        float maxSpeed = GetNowCar().speed + GetNowCar().speedAdd * 5f;
        float nowSpeed = GetNowCar().speed + GetNowCar().speedAdd * GetNowCar().nowLevel;

        speedInfo.Init(maxSpeedValue, maxSpeed);
        speedInfo.FreshInfo(nowSpeed, false);

        float maxHandling = GetNowCar().handl + GetNowCar().handlAdd * 5;
        float nowHandling = GetNowCar().handl + GetNowCar().handlAdd * GetNowCar().nowLevel;

        handingInfo.Init(maxHandingValue, maxHandling);
        handingInfo.FreshInfo(nowHandling, false);


        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }

        nowcarlevel = cars[nowCar].nowLevel;
    }

    /// <summary>
    /// Requests the billed full upgrade. Success arrives in BuySucceeded, which sets the level to
    /// 5.
    /// </summary>
    public void OnFullUpdate()
    {
        if (GetNowCar().isunlcok == true && GetNowCar().nowLevel < 5)
        {
            Debug.Log(GetNowCar().fullUpdatekey);
            SDKManager.Instance().BillItem(this, GetNowCar().fullUpdatekey);
        }
    }


    public void OnClickUpdate()
    {
        if (GetNowCar().isunlcok == true && GetNowCar().nowLevel < 5)
        {
            UpgradeYes();
        }
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, GetNowCar().buycarkeykey);
    }

    /// <summary>
    /// Coin upgrade. With 300 coins and upDateMoney 200, the balance drops to 100 and the level
    /// rises by one. If coins are short, an info dialog is opened with GoShop named as its action.
    /// </summary>
    void UpgradeYes()
    {
        if (GetNowCar().nowLevel < 5)
        {
            if (Main.Singleton().GetUserData().money >= cars[nowCar].upDateMoney)
            {
                Main.Singleton().GetUserData().money -= cars[nowCar].upDateMoney;
                cars[nowCar].nowLevel++;
                FreshPage();
                DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
            }
            else
            {
                InfoWindowsCtrl.AddInfo(gameObject, "not enough cash!\nDo you want to buy some?", "GoShop");
            }

        }
    }



    public void BuyCar()
    {
        BuyCarYes();
    }


    /// <summary>
    /// Coin unlock. It deducts the car's price, marks it unlocked, refreshes the car list and page,
    /// and reselects the car.
    /// </summary>
    void BuyCarYes()
    {

        if (Main.Singleton().GetUserData().money >= cars[nowCar].money)
        {
            Main.Singleton().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            carls.FreshCarData();
            FreshPage();
            carls.DefaultOnClick(nowCar);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "not enough cash!\nDo you want to buy some?", "GoShop");
        }
    }

    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }


    /// <summary>
    /// Browsing clamps at both ends instead of wrapping around.
    /// </summary>
    public void OnLeft()
    {
        nowCar--;
        if (nowCar < 0)
        {
            nowCar = 0;
        }
        FreshPage();
    }

    public void OnRight()
    {
        nowCar++;
        if (nowCar == cars.Count)
        {
            nowCar--;
        }
        FreshPage();
    }




    /// <summary>
    /// The part tabs do nothing for a locked car. Otherwise they switch the Garage image state and
    /// select the car's current part.
    /// </summary>
    public void PaintClick()
    {

        if (cars[nowCar].isunlcok == false)
        {
            return;
        }

        ChangeImage.ChangeImageState("Garage", "paint");
        paints.DefaultOnClick(cars[nowCar].nowpaint);

    }

    public void WheelClick()
    {
        if (cars[nowCar].isunlcok == false)
        {
            return;
        }

        ChangeImage.ChangeImageState("Garage", "wheel");
        wheels.DefaultOnClick(cars[nowCar].nowwheel);
    }

    //升级
    public void UpgardeClick()
    {
        if (cars[nowCar].isunlcok == false)
        {
            return;
        }

        ChangeImage.ChangeImageState("Garage", "upgrade");
        // Hides the unlock button of the first car item.
        carls.itemlist[0].buyUnlcokButton.HideButton();
    }


    //解锁
    public void CarClick()
    {
        ChangeImage.ChangeImageState("Garage", "car");
        carls.DefaultOnClick(nowCar);
    }

    public bool hasShowPaintNow = false;
    public Button paintButton;

    public int nowcarlevel;
    public RewardWatchAdButton upgradeReward;
    public Image imagebg;
    public GameObject buyButton;
    public GameObject buyButton2;
    public float shakeStrength ;
    public float shakeDuration ;
    /// <summary>
    /// Kills running tweens and resets scale first so repeated calls do not stack shakes. The
    /// second button shakes at once and the first after half the duration, using vibrato 10 and
    /// randomness 90.
    /// </summary>
    public void ShakeTwoUnlockButtons()
    {
        buyButton.transform.DOKill();
        buyButton2.transform.DOKill();

        buyButton.transform.localScale=Vector3.one;
        buyButton2.transform.localScale=Vector3.one;
        buyButton.transform.DOShakeScale(shakeDuration, shakeStrength, 10, 90).SetDelay(shakeDuration/2f);
        buyButton2.transform.DOShakeScale(shakeDuration, shakeStrength, 10, 90);
    }

    public GameObject animoney;
    /// <summary>
    /// Credits the coins immediately. The coin animation is hidden again 0.5 seconds later through
    /// Invoke by method name.
    /// </summary>
    public void gainCoins(int coins)
    {
        animoney.SetActive(true);
        UITween.ShowTween("animoney");
        Main.Singleton().GetUserData().money += coins;
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        Invoke("hideAnimoney", 0.5f);
    }
    public void hideAnimoney()
    {
        UITween.HideTween("animoney");
        animoney.SetActive(false);
    }
}
