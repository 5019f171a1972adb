/*
 * Plays the "ingame" level through CarParkGameRule and checks timing, cameras, arrow, music,
 * rewards and scene changes. Drive teleports the bus along z and steps one frame: z = 20 reaches
 * the mission point and z = 40 the final point, which wins. Win stops the countdown first, so the
 * time left is exactly the value given, then waits for the win panel. Amounts build on the 500
 * starting coins.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static CarParkGameRule Play()
    {
        Load("ingame");
        return CarParkGameRule.single;
    }

    static void Drive(CarParkGameRule rule, float z)
    {
        rule.userCar.transform.position = new Vector3(0, 0, z);
        Run(0.1f);
    }

    static CarParkGameRule Win(float timeLeft)
    {
        var rule = Play();
        rule.time = timeLeft;
        rule.StopTime();
        Drive(rule, 20);
        Drive(rule, 40);
        Run(2.1f);
        return rule;
    }

    [Fact]
    public void StartLoadsTheLevelAndTheCar()
    {
        // Each level start shows one interstitial.
        int ads = SDKManager.Instance().interstitials;
        var rule = Play();
        Assert.Equal(ads + 1, SDKManager.Instance().interstitials);
        Assert.True(rule.proModeShow.activeSelf);
        Assert.False(rule.freeModeShow.activeSelf);
        // One frame in, the black panel is still mostly opaque and the 90-second countdown has
        // barely started; 3 s later the panel is gone and the InGame playlist is playing.
        Assert.InRange(rule.blackPanel.color.a, 0.9f, 0.99f);
        Assert.Equal("Bus1", rule.userCar.name);
        Assert.Equal(1, rule.missionCount);
        Assert.InRange(rule.time, 89.8f, 90);
        Assert.Equal(rule.userCar.transform, rule.followCamera.target);
        Assert.Equal(9, rule.followCamera.nowFollowData.distance);
        Assert.Equal(Color.green, rule.arrow.color);
        // NowCamera 0 is saved at the start, and the camera sits at distance 9 behind the bus.
        Assert.Equal(0, PlayerPrefs.GetInt("NowCamera", -1));
        Run(3);
        Assert.False(rule.blackPanel.gameObject.activeSelf);
        Assert.Equal("InGame", MasterAudio.playlist);
    }

    [Fact]
    public void TimeOutFiresOnceAndThePauseOfTheCountdownHolds()
    {
        var rule = Play();
        rule.userCar.transform.position = new Vector3(1, 0, 2);
        // StopTime holds 0.5 through a second of frames; after ResetTime, 0.6 s takes the time
        // past zero and "Time Out!" is shown.
        rule.StopTime();
        rule.time = 0.5f;
        Run(1);
        Assert.Equal(0.5f, rule.time);
        rule.ResetTime();
        Run(0.6f);
        Assert.Equal("Time Out!", rule.uiCtrl.infoText.text);
        // 1.1 s later the fail panel is open, the game is frozen (timeScale 0) and the bus
        // position (1, 0, 2) is stored.
        Run(1.1f);
        Assert.True(Shown("FailPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(1, 0, 2), ModeInfo.GetSingleton().oldCarPosition());
        Run(2);
        // Two more seconds pass and the TimeOut sound still appears once.
        Assert.Single(MasterAudio.sounds.FindAll(s => s == "TimeOut"));
    }

    [Fact]
    public void BestTimeStarsHideAsTimePassesEachThreshold()
    {
        var rule = Play();
        Assert.Equal("01:00", rule.uiCtrl.bestTime.text);
        // Thresholds are 60, 30 and 10 s: 59.95 minus 0.4 falls below 60, so star 3 hides and the
        // next target shows 00:30; the same happens at 30 and 10.
        rule.time = 59.95f;
        Run(0.4f);
        Assert.False(Shown("BestStar3"));
        Assert.True(Shown("BestStar2"));
        Assert.Equal("00:30", rule.uiCtrl.bestTime.text);
        rule.time = 29.95f;
        Run(0.4f);
        Assert.False(Shown("BestStar2"));
        Assert.Equal("00:10", rule.uiCtrl.bestTime.text);
        rule.time = 9.95f;
        Run(0.4f);
        Assert.False(Shown("BestStar1"));
    }

    [Fact]
    public void FreeModeBuildsItsLevelOnceThenRestoresTheStoredPose()
    {
        Main.Singleton().GetNowLevelData(2).isunlcok = true;
        ModeInfo.GetSingleton().SetFreeMode(true);
        var rule = Play();
        Assert.True(rule.freeModeShow.activeSelf);
        Assert.Equal(1, rule.missionCount);
        Run(1);
        // Free mode keeps 1000 seconds on the clock.
        Assert.Equal(1000, rule.time);
        // With no oil, the velocity (1, 1, 1) is zeroed within one frame.
        User.gameOil = 0;
        rule.userCar.GetComponent<Rigidbody>().velocity = Vector3.one;
        Run(0.1f);
        Assert.Equal(Vector3.zero, rule.userCar.GetComponent<Rigidbody>().velocity);
        rule.userCar.transform.position = new Vector3(5, 0, 7);
        rule.userCar.speed = 10;
        Run(1.1f);
        // OnResetPosition lifts the bus 3 units, (5, 0, 7) → (5, 3, 7), and zeroes its speed.
        rule.OnResetPosition();
        Assert.Equal(new Vector3(5, 3, 7), rule.userCar.transform.position);
        Assert.Equal(0, rule.userCar.speed);
        // After StorePosition, a replay builds no mission again (missionCount 0) and puts the bus
        // back at (5, 3, 7).
        rule.StorePosition();
        rule = Play();
        Assert.Equal(0, rule.missionCount);
        Assert.Equal(new Vector3(5, 3, 7), rule.userCar.transform.position);
    }

    [Fact]
    public void KeyAPlaysTheNextTrackStopsAfterTheLastAndRestarts()
    {
        Play();
        // A plays Track2; a second A after the last track clears the playlist; a third starts
        // InGame again from Track1.
        Host.Press(KeyCode.A);
        Run(0.1f);
        Assert.Equal("Track2", MasterAudio.clip);
        Host.Press(KeyCode.A);
        Run(0.1f);
        Assert.Null(MasterAudio.playlist);
        Host.Press(KeyCode.A);
        Run(0.1f);
        Assert.Equal("InGame", MasterAudio.playlist);
        Assert.Equal("Track1", MasterAudio.clip);
    }

    [Fact]
    public void CameraNextChangeCyclesFadesAndHidesTheBusInfo()
    {
        var rule = Play();
        // The change fades: after 0.3 s the view is FristCamera with the bus info hidden, and a
        // call made during that fade changes nothing until 0.3 s later, when CarTop (index 2,
        // saved) follows.
        rule.CameraNextChange();
        Run(0.3f);
        Assert.Equal("FristCamera", rule.followCamera.nowFollowData.name);
        Assert.False(Shown("UIBusInfo"));
        Assert.True(rule.ingameMission.firstCameraKeepTime > 0.2f);
        rule.CameraNextChange();
        Assert.Equal("FristCamera", rule.followCamera.nowFollowData.name);
        Run(0.3f);
        Assert.Equal("CarTop", rule.followCamera.nowFollowData.name);
        Assert.True(Shown("UIBusInfo"));
        Assert.Equal(2, PlayerPrefs.GetInt("NowCamera"));
        // While the bus cannot be controlled the camera index does not move.
        rule.userCar.canControl = false;
        rule.CameraNextChange();
        Assert.Equal(2, rule.nowCameraIndex);
    }

    [Fact]
    public void CameraButtonsBackViewsAndTheGetOnBusView()
    {
        var rule = Play();
        var back = rule.uiCtrl.cameraButtons[3];
        // Camera button 1 selects CarTop and shows its selection image; button 3 is the back view.
        rule.ChangeCameraByName(rule.uiCtrl.cameraButtons[1].gameObject);
        Assert.Equal("CarTop", rule.followCamera.nowFollowData.name);
        Assert.True(rule.uiCtrl.cameraButtons[1].selectImage.activeSelf);
        rule.ChangeCameraByName(back.gameObject);
        // Far picks CarBack2 and Near CarBack, which also becomes the back button's name and the
        // view ResetCamera returns to after GetOnBus.
        rule.ChangeBackCameraFar();
        Assert.Equal("CarBack2", rule.followCamera.nowFollowData.name);
        rule.ChangeBackCameraNear();
        Assert.Equal("CarBack", back.buttonName);
        Assert.Equal("CarBack", rule.followCamera.nowFollowData.name);
        rule.ChangeBackCameraAngle45();
        Run(0.1f);
        // After one frame the camera pitch is 45 degrees, compared to two decimal places.
        Assert.Equal(45, rule.followCamera.transform.eulerAngles.x, 2);
        rule.ChangeGetOnBusCamera();
        Assert.Equal("GetOnBus", rule.followCamera.nowFollowData.name);
        rule.ResetCamera();
        Assert.Equal("CarBack", rule.followCamera.nowFollowData.name);
    }

    [Fact]
    public void TheArrowPointsAtTheNearestTargetAndFallsBackToTheMainTarget()
    {
        var rule = Play();
        Run(1);
        // The arrow starts green on FinalPoint; ChangeToLookOther turns it red and aims it at
        // MissionPoint.
        Assert.Equal("FinalPoint", rule.arrow.lookTarget.name);
        rule.ChangeToLookOther();
        Assert.Equal(Color.red, rule.arrow.color);
        Run(1);
        Assert.Equal("MissionPoint", rule.arrow.lookTarget.name);
        // Reaching the mission point ends the look-other mode and turns the arrow green again.
        Drive(rule, 20);
        Run(1);
        Assert.False(rule.arrowLookOther);
        Assert.Equal(Color.green, rule.arrow.color);
    }

    [Fact]
    public void ACrashFixesTheCameraThenOpensTheFailPanel()
    {
        var rule = Play();
        // 1.1 s after the crash the camera has left the bus for a shakeless CarBack view,
        // "Accident!" shows and the game runs at half speed; 2.1 s later the fail panel opens.
        rule.CarDead();
        Run(1.1f);
        Assert.NotEqual(rule.userCar.transform, rule.followCamera.target);
        Assert.Equal("CarBack", rule.followCamera.nowFollowData.name);
        Assert.False(rule.followCamera.nowFollowData.useShake);
        Assert.Equal("Accident!", rule.uiCtrl.infoText.text);
        Assert.Equal(0.5f, Time.timeScale);
        Run(2.1f);
        Assert.True(Shown("FailPanel"));
    }

    [Fact]
    public void ReachingTheFinalPointWinsPaysAndUnlocksTheNextLevel()
    {
        var rule = Play();
        Drive(rule, 20);
        Drive(rule, 40);
        // Reaching the final point slows the game to half speed, plays LevelComplete and stops the
        // playlist.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Contains("LevelComplete", MasterAudio.sounds);
        Assert.Null(MasterAudio.playlist);
        Run(2.1f);
        Assert.True(Shown("WinPanel") && Shown("Star1") && Shown("Star2") && Shown("Star3"));
        Assert.Equal(3, Main.Singleton().GetNowLevelData(1).nowStars);
        Assert.True(Main.Singleton().GetNowLevelData(1).mission3Completed);
        Assert.True(Main.Singleton().GetNowLevelData(2).isunlcok);
        // Three new stars pay 300, each whole second left pays 10 and the goods pay 400, all added
        // to 500; goodsText shows "x1,x400".
        Assert.Equal(500 + 300 + (int)rule.time * 10 + 400, User.money);
        Assert.Equal("x1,x400", rule.uiCtrl.goodsText.text);
        Assert.Equal(0, Time.timeScale);
        // Level 2 is now unlocked, so the free-mode tip shows; the finish button appears 2.5 s
        // later.
        Assert.True(rule.freeModeUnLockTip.activeSelf);
        Run(2.5f);
        Assert.True(Shown("winOverButton"));
    }

    [Fact]
    public void WinPaysStarMoneyOnlyBeyondTheStoredBestPlusWholeSecondsAndPoints()
    {
        // With one star stored, 45.7 s left earns two stars (below 60, not below 30) and pays for
        // one: 100 + 45 × 10 + 400 = 950.
        Main.Singleton().GetNowLevelData(1).nowStars = 1;
        var rule = Win(45.7f);
        Assert.False(Shown("Star3"));
        Assert.True(Shown("Star2"));
        Assert.Equal(2, Main.Singleton().GetNowLevelData(1).nowStars);
        Assert.Equal("x1,x100", rule.uiCtrl.starText.text);
        Assert.Equal("950", rule.uiCtrl.totalMoneyText.text);
        Assert.Equal(500 + 950, User.money);
    }

    [Fact]
    public void WinningTheLastLevelStillPays()
    {
        // Level 3 is the last level; the test expects 200 + 150 + 400 on top of the 500.
        User.nowlevel = 3;
        Win(10);
        Assert.Equal(500 + 200 + 150 + 400, User.money);
    }

    [Fact]
    public void TheExtraRewardPaysTheTimeAndGoodsPartAgain()
    {
        // Two stars pay 200 + 450 + 400 = 1050; the extra reward repeats 450 + 400 = 850 and
        // doubles the goods to x800.
        var rule = Win(45.7f);
        var button = new GameObject("RewardButton");
        rule.SuccessGetAdditionRewoard(button);
        Assert.False(button.activeSelf);
        Assert.Equal(500 + 1050 + 850, User.money);
        Assert.Equal("x1,x800", rule.uiCtrl.goodsText.text);
        Assert.Equal("800", rule.RewordText.text);
        Assert.True(rule.RewordText.gameObject.activeSelf);
    }

    [Fact]
    public void PauseFreezesTheGameAndShowsAnAd()
    {
        var rule = Play();
        int ads = SDKManager.Instance().interstitials;
        // Pausing shows one interstitial and freezes the game; HidePause restores speed 1 within
        // 0.3 s. While the bus cannot be controlled, ShowPause leaves the speed at 1.
        rule.ShowPause();
        Assert.Equal(ads + 1, SDKManager.Instance().interstitials);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        rule.HidePause();
        Run(0.3f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        rule.userCar.canControl = false;
        rule.ShowPause();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void InGameMissionStarsOpenAndClose()
    {
        var rule = Play();
        // Mission index 1 is shown as "Mission 2"; completing it turns its star white and failing
        // it changes that color again.
        rule.CompleteInGameMission(1);
        Assert.Equal(Color.white, rule.ingameMission.stars[1].color);
        Assert.Equal("Mission 2 completed!", rule.uiCtrl.missionInfoText.text);
        rule.FailInGameMission(1);
        Assert.NotEqual(Color.white, rule.ingameMission.stars[1].color);
        Assert.Equal("Mission 2 failed!", rule.uiCtrl.missionInfoText.text);
    }

    [Fact]
    public void LeavingGoesThroughLoadingAndNextLevelTakesThreeWays()
    {
        var rule = Play();
        // Leaving from a frozen game goes through "Loading" to the target scene a frame later and
        // restores timeScale 1.
        Time.timeScale = 0;
        rule.OnMenu();
        Assert.Equal("Loading", Application.loadedLevelName);
        Run(0.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        rule.OnLevelSelect();
        Run(0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
        rule = Play();
        rule.OnReset();
        Run(0.1f);
        Assert.Equal("ingame", Application.loadedLevelName);
        Time.timeScale = 0;
        // From level 1 OnNextLevel goes to the garage and sets the level to 2; from level 2 it
        // goes to SceneSelect and keeps 2; from level 3 it goes to the cover.
        rule.OnNextLevel();
        Run(0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, User.nowlevel);
        rule.OnNextLevel();
        Run(0.1f);
        Assert.Equal("SceneSelect", Application.loadedLevelName);
        Assert.Equal(2, User.nowlevel);
        User.nowlevel = 3;
        rule.OnNextLevel();
        Run(0.1f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void TheCarControllerIsToggledAfterTheDelay()
    {
        var rule = Play();
        rule.ToggleUserCarEnable(false);
        Assert.False(rule.userCar.enabled);
        // With a 0.5 s delay the controller is still off at 0.3 s and on by 0.6 s.
        rule.ToggleUserCarEnable(true, 0.5f);
        Run(0.3f);
        Assert.False(rule.userCar.enabled);
        Run(0.3f);
        Assert.True(rule.userCar.enabled);
    }
}
