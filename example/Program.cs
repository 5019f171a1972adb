// The start: does the engine's part (scenes, frames, button presses) and prints a short
// play-through; every value printed is computed by the game's code.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Setup must run before the first LoadScene, because it registers the scene builders and the
// assets the scenes use.
Scenes.Setup();
// The same user record is read after each step, so the printed coins reflect every change the
// game's code makes.
var user = Main.Singleton().GetUserData();
// Steps the host in frames of 0.1 seconds. The float sum reaches the limit exactly, so 0.5 gives
// five frames and 1 gives ten.
void Frames(float seconds)
{
    for (float t = 0; t < seconds; t += 0.1f)
    {
        Host.Frame(0.1f);
    }
}

SceneManager.LoadScene("Garage");
Frames(0.5f);
var garage = Garage.garage;
Console.WriteLine($"Garage: car {garage.GetNowCar().Key}, coins {user.money}, speed {garage.speedInfo.valueText.text}");
garage.OnRight();
Console.WriteLine($"Right: car {garage.GetNowCar().Key}, locked {UITween.Find("CarLock").gameObject.activeSelf}");
// Index 1 is the second car. The unlock panel read next is the one object that Scenes gives to
// every list.
garage.carls.itemlist[1].OnClick();
var unlock = garage.carls.unlockItem;
Console.WriteLine($"Unlock panel: {unlock.moneyText.text} coins or {unlock.realMoneyText.text}");
unlock.OnCoinBuy();
// The search includes inactive objects, since the message box is built inactive.
var box = UnityEngine.Object.FindObjectsOfType<InfoWindowsCtrl>(true)[0];
Console.WriteLine($"Message box: {box.infoText.text.Replace("\n", " ")}");
box.OnNo();
garage.OnLeft();
garage.PaintClick();
garage.paints.itemlist[1].OnClick();
unlock.OnCoinBuy();
Console.WriteLine($"Paint: {garage.GetNowCar().nowpaint.Key}, coins {user.money}");
garage.OnClickUpdate();
Console.WriteLine($"Upgrade: level {garage.GetNowCar().nowLevel}, speed {garage.speedInfo.valueText.text}, coins {user.money}");
garage.Play();
Frames(0.5f);
Console.WriteLine($"Play: LevelSelect shown {UITween.Find("LevelSelect").gameObject.activeSelf}");

SceneManager.LoadScene("ingame");
Frames(1);
var rule = CarParkGameRule.single;
Console.WriteLine($"Level {rule.level}: time {rule.time:0.0}, mission points {rule.missionCount}, camera {rule.followCamera.nowFollowData.name}");
// Moving the car onto the MissionPoint at z 20 and then the FinalPoint at z 40 puts it within
// NodeCalculate's and InGameMission's reach distance of 2.
rule.userCar.transform.position = new Vector3(0, 0, 20);
Frames(1);
rule.userCar.transform.position = new Vector3(0, 0, 40);
Frames(4);
Console.WriteLine($"Win: stars {rule.uiCtrl.starText.text}, time {rule.uiCtrl.timeText.text}, goods {rule.uiCtrl.goodsText.text}, " +
    $"total {rule.uiCtrl.totalMoneyText.text}, coins {user.money}, level 2 unlocked {Main.Singleton().GetNowLevelData(2).isunlcok}");

rule.OnNextLevel();
Frames(0.5f);
Console.WriteLine($"Next level: {user.nowlevel}, scene {Application.loadedLevelName}");
SceneManager.LoadScene("ingame");
// Ninety seconds pass with the car left where the level places it, so the line below shows what
// the level does when nothing is reached.
Frames(90);
rule = CarParkGameRule.single;
Console.WriteLine($"Level {rule.level}: {rule.uiCtrl.infoText.text} fail panel shown {UITween.Find("FailPanel").gameObject.activeSelf}, time scale {Time.timeScale}");
