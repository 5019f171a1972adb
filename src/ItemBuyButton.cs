/*
 * One tile in an ItemListCtrl list, standing for a wheel, paint or car record. LoadData binds a
 * record and draws the locked or unlocked look. OnClick marks the tile selected in its list and
 * then either applies the item to the current car in Garage or prepares the purchase buttons. For
 * paint and wheels, a coin purchase (BuyYes) and an ad reward (WatchBuyOk) both end in WatchBuyOk,
 * which unlocks, redraws and applies the item. Cars are unlocked through Garage instead.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;


/// <summary>
/// 关联数据与aduio
/// </summary>
public class ItemBuyButton : MonoBehaviour
{
    public ItemListCtrl datalist;

    /// <summary>
    /// Position in the owning list. For cars it is used directly as Garage.nowCar.
    /// </summary>
    public int nowIndex;

    public Image SelectImage;
    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;

    public GameDataEditor.GDEItemData data;

    public enum ItemType
    {
        wheel,
        paint,
        car,
    };

    public ItemType type;

    public NewUnlockItem buyUnlcokButton;

    // Use this for initialization
    void Start()
    {

    }




    public void LoadData(GameDataEditor.GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok == true)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }
    }


    // 点击方法在Unity中给按钮添加事件设置

    public void OnClick(bool isSound = true)
    {
        // 选中当前数据
        datalist.CheckSelect(this);

        // 如果已经解锁

        if (data.isunlcok == true)
        {
            // 如果是汽车准备相关动作

            if (type == ItemType.car)
            {
                // Reselecting the car that is already current does not refresh the page.
                if (datalist.NowItemIndex != nowIndex)
                {
                    Garage.garage.nowCar = nowIndex;
                    datalist.NowItemIndex = nowIndex;
                    Garage.garage.FreshPage();
                }
            }
            else
            {
                //除了汽车都是数据修改处理
                ChangeData(this, isSound);
            }
            // 解锁时处理广告有关的按钮显示
            buyUnlcokButton.HideButton();
        }
        else
        {
            // 如果未解锁准备相关动作

            if (type == ItemType.car)
            {
                if (datalist.NowItemIndex != nowIndex)
                {
                    Garage.garage.nowCar = nowIndex;
                    datalist.NowItemIndex = nowIndex;
                    Garage.garage.FreshPage();

                    // This is set after FreshPage, so nowCar already points at this car. The coin
                    // purchase (BuyCar) and the real-money success callback (BuySucceeded) both
                    // act on it.
                    buyUnlcokButton.SetRealMoneyButton(data.money.ToString(), Garage.garage.GetNowCar().buycarkeykey, Garage.garage.GetNowCar().buycarneedrealmoney.ToString(), Garage.garage.BuyCar, Garage.garage.BuySucceeded);

                    // 购买完毕重新加载界面
                }
            }
            else
            {

                // Coins go to BuyYes and a finished ad goes to WatchBuyOk.
                buyUnlcokButton.SetMoneyButton(data.money.ToString(), BuyYes, WatchBuyOk);

                //借助金币面板按钮直接显示广告与金币购买按钮

            }

        }
    }


    private void WatchBuyOk()
    {
        data.isunlcok = true;
        SetUnLock();
        ChangeData(this, true);
        buyUnlcokButton.HideButton();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// Paint records are first reloaded by key from the game data store. Garage reads item.data, so
    /// it receives the reloaded record.
    /// </summary>
    void ChangeData(ItemBuyButton item, bool isSound)
    {

        if (type == ItemType.paint)
        {
            Debug.Log(data.Key + "->当前颜色数值:" + data.paintcolor.GetColor255());
            Debug.Log(data.Key + "->资源路径:" + data.resouce);
            Debug.Log(data.Key + "->isunlock:" + data.isunlcok);

            Main.Singleton().GetGameData().TryGetCustom(data.Key, out data);

            Debug.Log(data.Key + "->当前颜色数值:" + data.paintcolor.GetColor255());
            Debug.Log(data.Key + "->资源路径:" + data.resouce);
            Debug.Log(data.Key + "->isunlock:" + data.isunlcok);

            Garage.garage.ChangeColor(item, isSound);
        }

        if (type == ItemType.wheel)
        {
            Garage.garage.ChangeWheel(item, isSound);
        }
    }

 

    /// <summary>
    /// Deducts the price only when coins cover it, for example 500 coins and price 200 leave 300,
    /// and then unlocks through the same path as an ad reward.
    /// </summary>
    void BuyYes()
    {

        if (Main.Singleton().GetUserData().money >= data.money)
        {
            Main.Singleton().GetUserData().money -= data.money;

            WatchBuyOk();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
        }
    }

    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }


    /// <summary>
    /// Paint tiles show their colour at full opacity, while wheel and car tiles show their icon.
    /// Every locked tile gets an opaque 50% grey button, because Color.white * 0.5 also halves
    /// alpha until alpha is reset to 1. The lock icon and price are shown.
    /// </summary>
    void SetLock()
    {
        Color mycolor = data.paintcolor;
        //按钮 黑色
        if (type == ItemType.paint)
        {
            mycolor.a = 1;
            paintColor.color = mycolor;
        }

        if (type == ItemType.wheel)
        {

            mycolor = Color.white * 0.5f;
            mycolor.a = 1;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }

        if (type == ItemType.car)
        {

            mycolor = Color.white * 0.5f;
            mycolor.a = 1;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }

        mycolor = Color.white * 0.5f;
        mycolor.a = 1;
        button.color = mycolor;

        carlock.gameObject.SetActive(true);
        needmoney.text = string.Empty + data.money;
    }


    /// <summary>
    /// Wheel and car icons are tinted white so the sprite keeps its own colours, while paint tiles
    /// take the paint colour.
    /// </summary>
    void SetUnLock()
    {
        paintColor.color = data.paintcolor;

        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }

        if (type == ItemType.car)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }

        button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }


}
