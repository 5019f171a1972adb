/*
 * Builds each scene's objects the way a scene file would. Setup runs once: it registers the car
 * and level assets, the item button template, and a builder for each scene name with the host.
 * Garage and Ingame create their scene's components and wire the references between them, so the
 * game code can find them by field, by FindObjectsOfType, by tag or by UITween name. The small
 * helpers at the end each create a named object with one component. The itemTemplate field carries
 * the button template from Setup to the lists that Garage builds, so Setup has to run before
 * Garage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the assets that the game loads and one builder per scene, which creates
/// the scene's objects and sets their fields the way the scene would.
/// </summary>
public static class Scenes
{
    static ItemBuyButton itemTemplate;

    public static void Setup()
    {
        // Each key of schema "Car" becomes one car asset under "Bus/" plus the key, with a single
        // shaking "CarBack" view 9 back and 3.5 high.
        foreach (var key in Main.Singleton().GetKeysBySchema("Car"))
        {
            var car = new GameObject(key);
            car.AddComponent<RCCCarControllerV2>();
            car.AddComponent<Rigidbody>();
            car.AddComponent<OverrideLanvozaCamera>().views = new[] { View("CarBack", 9, 3.5f, true) };
            Host.AddAsset("Bus/" + key, car);
        }
        // Every level asset, "_FreeMode" included, gets the same two points: a MissionPoint at z
        // 20 and a FinalPoint at z 40.
        foreach (var level in new[] { "1", "2", "3", "_FreeMode" })
        {
            var root = new GameObject("Level" + level);
            Point("MissionPoint", root, 20);
            Point("FinalPoint", root, 40);
            Host.AddAsset("Level/Level" + level, root);
        }
        // The template's child images and price text are stored in its fields, and
        // ItemListCtrl.CreateList copies it once per item.
        itemTemplate = Add<ItemBuyButton>("ItemButton");
        itemTemplate.SelectImage = Add<Image>("Selected", itemTemplate);
        itemTemplate.paintColor = Add<Image>("Icon", itemTemplate);
        itemTemplate.button = Add<Image>("Background", itemTemplate);
        itemTemplate.carlock = Add<Image>("Lock", itemTemplate);
        itemTemplate.needmoney = Add<Text>("Price", itemTemplate);
        Host.AddAsset("UI/ItemButton", itemTemplate.gameObject);
        Host.AddScene("Garage", Garage);
        Host.AddScene("ingame", Ingame);
        // This scene holds only the Loading component, whose Start opens the scene that
        // Loading.LoadScene remembered.
        Host.AddScene("Loading", () => Add<Loading>("Loading"));
        Host.AddScene("Cover", () => Tween("Help", true).AddComponent<HelpCtrl>());
    }

    public static void Garage()
    {
        // One unlock panel is created and passed to all three item lists. It starts hidden, and
        // NewUnlockItem's Show activates it.
        var unlock = Add<NewUnlockItem>("UnlockPanel");
        unlock.moneyText = Add<Text>("CoinPrice", unlock);
        unlock.realMoneyText = Add<Text>("RealPrice", unlock);
        unlock.realMoneyButton = new GameObject("RealMoneyButton");
        unlock.watchAdButton = Add<RewardWatchAdButton>("WatchAdButton", unlock);
        unlock.gameObject.SetActive(false);
        var garage = Add<Garage>("Garage");
        garage.busSpace = new GameObject("BusSpace").transform;
        garage.maxSpeedValue = 200;
        garage.speedInfo = Slot("Speed");
        garage.maxHandingValue = 100;
        garage.handingInfo = Slot("Handling");
        garage.upgradeNeedMoney = Add<Text>("UpgradePrice");
        garage.carls = List("Cars", ItemBuyButton.ItemType.car, unlock);
        garage.paints = List("Paints", ItemBuyButton.ItemType.paint, unlock);
        garage.wheels = List("Wheels", ItemBuyButton.ItemType.wheel, unlock);
        garage.upgradeReward = Add<RewardWatchAdButton>("UpgradeAdButton");
        // Both buy buttons belong to that same shared panel: its coin price text and its
        // real-money button.
        garage.buyButton = unlock.moneyText.gameObject;
        garage.buyButton2 = unlock.realMoneyButton;
        garage.shakeDuration = 0.5f;
        garage.shakeStrength = 0.3f;
        garage.animoney = Tween("animoney", false);
        // ChangeImage.ChangeImageState matches tabs by object name within the group, so these
        // names must equal the state strings.
        foreach (var state in new[] { "car", "paint", "wheel", "upgrade" })
        {
            var tab = Add<ChangeImage>(state);
            tab.group = "Garage";
            tab.image = tab.gameObject.AddComponent<Image>();
            tab.panel = new GameObject(state + "Panel");
        }
        // CarLock and UpgradeButton start shown. The windows below start hidden until
        // UITween.ShowTween opens them by name.
        Tween("CarLock", true);
        Tween("UpgradeButton", true);
        foreach (var window in new[] { "unlockbg", "LevelSelect", "Shop" })
        {
            Tween(window, false);
        }
        // The box starts inactive, so InfoWindowsCtrl.AddInfo has to search with inactive objects
        // included to find it.
        var box = Add<InfoWindowsCtrl>("MessageBox");
        box.infoText = Add<Text>("MessageText", box);
        box.gameObject.SetActive(false);
        Add<TestWindow>("TestWindow").levelObjects = new[] { new GameObject("GarageLevel") };
    }

    public static void Ingame()
    {
        var camera = Add<SmoothFollow>("Camera");
        camera.gameObject.AddComponent<CarBackCameraDeal>();
        camera.fadeImage = Add<Image>("Fade");
        camera.fadeImage.color = new Color(0, 0, 0, 0);
        // The view names must match the names used elsewhere: rule.cameraList, the camera buttons,
        // and the "CarBack" prefix that CarBackCameraDeal checks.
        camera.views = new List<FollowData> { View("FristCamera", 0, 2, false), View("CarBack", 8, 3, true), View("CarBack2", 14, 5, true),
            View("CarTop", 1, 20, false), View("GetOnBus", 5, 2, false) };
        var ui = Add<CarParkUICtrl>("UI");
        ui.bestTime = Add<Text>("BestTime");
        ui.infoText = Tween("Info", false).AddComponent<Text>();
        ui.missionInfoText = Add<Text>("MissionInfo");
        ui.starMoneyText = Add<Text>("StarMoney");
        ui.timeMoneyText = Add<Text>("TimeMoney");
        ui.starText = Add<Text>("StarCount");
        ui.timeText = Add<Text>("TimeLeft");
        ui.goodsMoneyText = Add<Text>("GoodsMoney");
        ui.goodsText = Add<Text>("GoodsCount");
        ui.totalMoneyText = Add<Text>("TotalMoney");
        // Makes four buttons, each named after its view plus "Button", with buttonName holding the
        // view name.
        ui.cameraButtons = new[] { "FristCamera", "CarTop", "GetOnBus", "CarBack" }.Select(view =>
        {
            var button = Add<TwoStateButton>(view + "Button");
            button.buttonName = view;
            button.selectImage = new GameObject(view + "Selected");
            return button;
        }).ToArray();
        var rule = Add<CarParkGameRule>("GameRule");
        rule.followCamera = camera;
        rule.uiCtrl = ui;
        rule.ingameMission = Add<InGameMission>("Missions");
        // The three star images match the three entries of InGameMission's starOpen array.
        rule.ingameMission.stars = new[] { Add<Image>("MissionStar1"), Add<Image>("MissionStar2"), Add<Image>("MissionStar3") };
        // NodeCalculate goes on the rule object, and its Awake sets the static GetInstance.
        rule.gameObject.AddComponent<NodeCalculate>();
        rule.arrow = Add<MissionArrow>("Arrow");
        rule.trafficSystem = Add<EasyTrafficSystem>("Traffic");
        rule.freeModeShow = new GameObject("FreeModeMarks");
        rule.proModeShow = new GameObject("ProModeMarks");
        rule.freeModeUnLockTip = new GameObject("FreeModeTip");
        rule.freeModeUnLockTip.SetActive(false);
        rule.blackPanel = Add<Image>("BlackPanel");
        rule.blackPanel.color = Color.black;
        rule.RewordText = Tween("RewardTextAnimation", false).AddComponent<Text>();
        rule.cameraList = new[] { "CarBack", "FristCamera", "CarTop" };
        rule.MusicList = new[] { "Track1", "Track2" };
        foreach (var shown in new[] { "BestStar1", "BestStar2", "BestStar3", "UIBusInfo" })
        {
            Tween(shown, true);
        }
        // These panels start hidden until CarParkUICtrl opens them by name through UITween.
        foreach (var hidden in new[] { "Star1", "Star2", "Star3", "winOver", "winOverButton", "FailPanel", "WinPanel", "PausePanel" })
        {
            Tween(hidden, false);
        }
    }

    static T Add<T>(string name, Component parent = null) where T : Component, new()
    {
        var g = new GameObject(name);
        // With no parent, parent?.transform is null and the object stays at the root. Passing
        // false keeps its local values.
        g.transform.SetParent(parent?.transform, false);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// The active state sets the element's starting visibility. UITween.Find and ShowTween locate
    /// it later by name.
    /// </summary>
    static GameObject Tween(string name, bool shown)
    {
        var g = Add<UITween>(name).gameObject;
        g.SetActive(shown);
        return g;
    }

    static ImageSlot Slot(string name)
    {
        var slot = Add<ImageSlot>(name);
        slot.fill = Add<Image>(name + "Fill", slot);
        slot.topMark = Add<Image>(name + "Top", slot);
        slot.valueText = Add<Text>(name + "Text", slot);
        return slot;
    }

    static ItemListCtrl List(string name, ItemBuyButton.ItemType type, NewUnlockItem unlock)
    {
        var list = Add<ItemListCtrl>(name);
        list.type = type;
        list.unlockItem = unlock;
        // Every list shares the single template built in Setup.
        list.template = itemTemplate;
        return list;
    }

    static FollowData View(string name, float distance, float height, bool useShake)
    {
        return new FollowData { name = name, distance = distance, height = height, useShake = useShake };
    }

    static void Point(string tag, GameObject level, float z)
    {
        // The tag equals the name, and InGameMission and NodeCalculate find the points by these
        // tags.
        var point = new GameObject(tag) { tag = tag };
        // The position is set before parenting with false, so (0, 0, z) becomes the local position
        // under the level root.
        point.transform.position = new Vector3(0, 0, z);
        point.transform.SetParent(level.transform, false);
    }
}
