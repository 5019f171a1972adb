/*
 * Runs one driving level of a bus-parking game. Awake reads the current level, sets the static
 * instance and picks free or pro mode. Start loads the car and level prefab, or in free mode puts
 * the car back at its saved pose, then sets up camera, music, the star-timer coroutine and arrow
 * refresh. Each frame Update counts the timer down, and time-out, a crash or the "MissionComplete"
 * notification each lead to the fail or win screen through TimeManager.scale changes and delayed
 * calls. On a win, stars are scored from the time left against the level thresholds and money is
 * paid into user data. StorePosition saves the traffic system's last car pose before every end
 * screen and scene exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

public class CarParkGameRule : MonoBehaviour
{
    public TruckUi truckUI;
    public SmoothFollow followCamera;
    public InGameMission ingameMission;
    public MissionArrow arrow;
    /// <summary>
    /// When true, the arrow is red and FreashLookTarget passes true to GetNearestTarget; it falls
    /// back to green main mode once no such target is returned.
    /// </summary>
    public bool arrowLookOther = false;
    /// <summary>
    /// Seconds left in pro mode, set in Start from level data. In an editor level it starts at 1
    /// and counts up instead. It is compared to the star thresholds and multiplied into the win
    /// reward.
    /// </summary>
    public float time = 100;
    public float hp = 3;
    public int level=1;
    public GameObject player;
    public RCCCarControllerV2 userCar;
    public Rigidbody userCarRigidbody;
    public string nowCameraName;

    public CarParkUICtrl uiCtrl;

    /// <summary>
    /// Index into cameraList, mirrored to the PlayerPrefs key "NowCamera" so ResetCamera can
    /// restore it.
    /// </summary>
    public int nowCameraIndex;

    public bool loadExcelData = false;
    public bool isFail = false;
    public int missionCount=0;

    public GameObject finalPoint;

    public bool EditorLevel = false;

    public bool decreaseTime = true;

    /// <summary>
    /// Only checked in free mode: while gameOil is 0 or less, Update sets the car's velocity to
    /// zero every frame.
    /// </summary>
    public bool forceToZeroSpeedWithEmptyOil  =  true;

    public string[] MusicList;
    /// <summary>
    /// PlayNextMusic increments this before use, so from 0 the first call plays MusicList[1]; the
    /// StartPlaylist branch for index 0 runs only after a wrap has set it to -1.
    /// </summary>
    public int nowMuiscIndex;

    int nowGoods;

    float s1Time;
    float s2Time;
    float s3Time;
    /// <summary>
    /// Starts at 1000 but is overwritten on a win with the time reward plus the goods reward;
    /// SuccessGetAdditionRewoard pays out this amount.
    /// </summary>
    private int bonusReward = 1000;
    private int bonus;
    private int newStars;
    public UnityEngine.UI.Text RewordText;

    public string[] cameraList;
    /// <summary>
    /// Set in Awake so other scripts can reach the running instance.
    /// </summary>
    public static CarParkGameRule single;

    public GameObject  freeModeShow;
    public GameObject  proModeShow;

    public bool isFreeMode = false;
    public EasyTrafficSystem trafficSystem;
    public GameObject freeModeUnLockTip;
    public UnityEngine.UI.Image blackPanel;

    /// <summary>
    /// SetMode must run here, before Start, because Start branches on isFreeMode. The black panel
    /// then fades to transparent over 3 seconds and is disabled when the fade completes.
    /// </summary>
    void Awake()
    {
        level = Main.Singleton().GetUserData().nowlevel;
        single = this;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        SetMode();

        blackPanel.gameObject.SetActive(true);
        blackPanel.DOColor(new Color(0,0,0,0),3).OnComplete( BlackPanelChangeOver);
    }
    public void BlackPanelChangeOver()
    {
        blackPanel.gameObject.SetActive(false);
    }

    void ShowAD( )
    {
        if (level == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
    }

    /// <summary>
    /// Free mode turns off decreaseTime, so the timer in Update never runs down and time-out cannot
    /// trigger.
    /// </summary>
    public void SetMode()
    {
        if (ModeInfo.GetSingleton().IsInFreeMode())
        {
            isFreeMode = true;
            freeModeShow.SetActive(true);
            proModeShow.SetActive(false);
            decreaseTime = false;
        }
        else
        {
            isFreeMode = false;
            freeModeShow.SetActive(false);
            proModeShow.SetActive(true);
            decreaseTime = true;
        }
    }

    /// <summary>
    /// The unlock tip is shown only if free mode is unlocked and the "entered" PlayerPrefs flag is
    /// still 0. If it is unlocked and already entered, the tip is left as it is.
    /// </summary>
    public void FreshTip()
    {
        if (ModeInfo.GetSingleton().UnlockFreeMode())
        {
            if (PlayerPrefs.GetInt(ModeInfo.GetSingleton().HaveEnteredFreeMode) == 0)
            {
                freeModeUnLockTip.SetActive(true);
            }
        }
        else
        {
            freeModeUnLockTip.SetActive(false);
        }


    }

	// Use this for initialization
    void Start()
    {
        // The observer name matches the MissionComplete method below, which receives the
        // notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        if (!isFreeMode)
        {
            // Pro mode takes missions from the current level's data and the car prefab from
            // Resources "Bus/" plus the current car name.
            ingameMission.InitData(Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel));
            GameObject Car = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Singleton().GetUserData().nowcar));
            userCar = Car.GetComponent<RCCCarControllerV2>();
            if (!EditorLevel)
            {
                Instantiate(Resources.Load("Level/Level" + (Main.Singleton().GetUserData().nowlevel)));
                time = Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel).Time;
            }
            else
            {
                // An editor level loads no level prefab. The timer starts at 1 and counts up in
                // Update, so it never reaches time-out.
                time = 1;
            }
        }
        else {
            // Free mode freezes the timer at 1000.
            time = 1000;
            decreaseTime = false;
            GameObject Car = (GameObject)Instantiate(Resources.Load("Bus/" + Main.Singleton().GetUserData().nowcar));
            userCar = Car.GetComponent<RCCCarControllerV2>();
            // On the first free-mode entry, the free-mode level and level 1 missions are loaded,
            // the flag is set, and the spawn pose is stored as the saved car pose.
            if (PlayerPrefs.GetInt("FristTimeFreeModeEnterGame",0) == 0)
            {
                ingameMission.InitData(Main.Singleton().GetNowLevelData(1));
                Instantiate(Resources.Load("Level/Level_FreeMode"));
                PlayerPrefs.SetInt("FristTimeFreeModeEnterGame",1);
                ModeInfo.GetSingleton().StoreCarPosition(userCar.transform.position, userCar.transform.eulerAngles);
            }
            else
            {
                // On later entries the car is placed 3 units above the stored position, with the
                // stored rotation.
                Vector3 tempVector =  new Vector3(ModeInfo.GetSingleton().oldCarPosition().x,ModeInfo.GetSingleton().oldCarPosition().y+3,ModeInfo.GetSingleton().oldCarPosition().z);
                userCar.transform.position = tempVector;
                userCar.transform.eulerAngles = ModeInfo.GetSingleton().oldCarAngle();
            }
            ToggleUserCarEnable(true,0.5f);
        }
        followCamera.target = userCar.transform;
        // Every OverrideLanvozaCamera component on the car gets to adjust the follow camera's data
        // before the first camera is chosen.
        OverrideLanvozaCamera[] overRides = userCar.GetComponents<OverrideLanvozaCamera>();
        for (int i = 0; i < overRides.Length; i++)
        {
            overRides[i].OverrideTargetData(followCamera);
        }
        ChangeToLookMain();
        nowCameraIndex = 0;
        // The camera always starts at index 0, and that index is saved so ResetCamera restores the
        // same view.
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);
        followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        Invoke("PlayMusic", 0.1f);
        // Counted once here, so mission points added later are not included.
        missionCount = GameObject.FindGameObjectsWithTag("MissionPoint").Length;
        StartCoroutine(DetectTime());
        // The arrow target is recomputed every second, starting 0.1 s after Start.
        InvokeRepeating("FreashLookTarget",0.1f,1);
    }

    public void StartTime()
    {

    }

    /// <summary>
    /// With a positive delay the change is scheduled through DOVirtual.DelayedCall. With 0 or a
    /// negative delay it is applied at once.
    /// </summary>
    public void ToggleUserCarEnable(bool flag,float delayTime  = 0)
    {
        if (delayTime > 0)
        {
            DOVirtual.DelayedCall(delayTime, () => {
                userCar.enabled = flag;
            } );
        }
        else
        {
            userCar.enabled = flag;
        }
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Saves the traffic system's recorded pose, not the car's current transform.
    /// </summary>
    public void StorePosition()
    {
        ModeInfo.GetSingleton().StoreCarPosition(trafficSystem.oldCarPosition,trafficSystem.oldCarAngle);
    }
        /// <summary>
        /// 更改位置
        /// </summary>
    public void OnResetPosition()
        {
           // Moves the car 3 units above the traffic system's stored pose and clears both the
           // controller speed and the rigidbody velocity, so it does not keep its old motion.
           Vector3 tempVector =  new Vector3(trafficSystem.oldCarPosition.x,trafficSystem.oldCarPosition.y+3,trafficSystem.oldCarPosition.z);
            userCar.transform.position = tempVector;
            userCar.transform.eulerAngles = trafficSystem.oldCarAngle;
            userCar.speed = 0;
            userCar.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
        }

    void FreashLookTarget()
    {
        arrow.lookTarget = ingameMission.GetNearestTarget(userCar.transform, arrowLookOther);
        if (arrowLookOther && arrow.lookTarget == null)
        {
            ChangeToLookMain();
        }
    }

    public void ChangeToLookOther()
    {
        arrow.ChangeColor(Color.red);
        arrowLookOther = true;
    }

    public void ChangeToLookMain()
    {
        arrow.ChangeColor(Color.green);
        arrowLookOther = false;
    }

    /// <summary>
    /// After a 1 s delay, DeadAndSetCameraFix fixes the camera on the crash spot and starts the
    /// accident sequence.
    /// </summary>
    public void CarDead()
    {
        Invoke("DeadAndSetCameraFix", 1);
    }
    void DeadAndSetCameraFix()
    {
        // A new empty object is placed at the car's pose and made the camera target, so the view
        // stays at the crash spot even if the car keeps moving.
        GameObject temp = new GameObject();
        temp.transform.position = userCar.transform.position;
        temp.transform.eulerAngles = userCar.transform.eulerAngles;
        followCamera.target = temp.transform;
        followCamera.ChangeCameraByName("CarBack");
        followCamera.nowFollowData.useShake = false;
        ShowOutSideOver();
    }

    /// <summary>
    /// Steps down the star thresholds from g3st to g1st. Each loop waits a frame while time stays
    /// above the threshold, then hides that star's marker and shows the next threshold. For
    /// example, with g3st 60 and g2st 40, BestStar3 hides once time falls to 60 and the best-time
    /// label switches to 40. If time never drops, as in free or editor mode, the coroutine keeps
    /// waiting.
    /// </summary>
    IEnumerator DetectTime()
    {
        s1Time = Main.Singleton().GetNowLevelData( Main.Singleton().GetUserData().nowlevel).g1st;
        s2Time = Main.Singleton().GetNowLevelData( Main.Singleton().GetUserData().nowlevel).g2st;
        s3Time = Main.Singleton().GetNowLevelData( Main.Singleton().GetUserData().nowlevel).g3st;
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
        while (time > s3Time)
        {
            yield return null; 
        }
        UITween.HideTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time)
        {
            yield return null;
        }
        UITween.HideTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }
    
    /// <summary>
    /// Returns the clip name that was triggered. Past the end of MusicList it stops the playlist,
    /// sets the index to -1 and returns an empty string, so the next call restarts the playlist at
    /// entry 0.
    /// </summary>
    public string PlayNextMusic()
    {
        nowMuiscIndex++;
        if (nowMuiscIndex < MusicList.Length)
        {
            if (nowMuiscIndex == 0)
            {
                DarkTonic.MasterAudio.MasterAudio.StartPlaylist("InGame");
            }
            DarkTonic.MasterAudio.MasterAudio.TriggerPlaylistClip(MusicList[nowMuiscIndex]);
            return MusicList[nowMuiscIndex];
        }
        DarkTonic.MasterAudio.MasterAudio.StopPlaylist();
        nowMuiscIndex = -1;
        return string.Empty;
    }

    void PlayMusic()
    {
        DarkTonic.MasterAudio.MasterAudio.StartPlaylist("InGame");
    }
    
    /// <summary>
    /// While true, Update returns at once, so the timer, fail check, camera timing, music key and
    /// oil check all pause.
    /// </summary>
    public bool isPasue = false;

    public void StopTime()
    {
        isPasue = true;
    }

    public void ResetTime()
    {
        isPasue = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPasue)
            return;
        if (!EditorLevel)
        {
            // The pro-mode countdown stops at zero, so time can end slightly below 0 but does not
            // keep falling.
            if (time > 0 && decreaseTime)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            if (decreaseTime)
            {
                time += Time.deltaTime;    
            }
        }

        // isFail latches, so the time-out message, sound and delayed ShowFail fire only once.
        if (time <= 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1, ShowFail);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("TimeOut");
        }

        // Accumulates how long the "FristCamera" view is active, for the in-game mission.
        if (followCamera.nowFollowData.name == "FristCamera")
        {
            ingameMission.firstCameraKeepTime += Time.deltaTime;
        }
        // The A key skips to the next music track.
        if (Input.GetKeyDown(KeyCode.A))
        {

            PlayNextMusic();
        }

        
        if (isFreeMode)
        {
            if (forceToZeroSpeedWithEmptyOil)
            {
                if (Main.Singleton().GetUserData().gameOil <=0 )
                {
                    // The rigidbody is looked up once and then cached.
                    if (userCarRigidbody == null)
                    {
                        userCarRigidbody = userCar.GetComponent<Rigidbody>();
                    }
                    userCarRigidbody.velocity = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// TimeManager.scale 0 stops the game behind the fail screen, and the car pose is saved before
    /// the player picks an exit.
    /// </summary>
    void ShowFail()
    {
        ShowAD();
        TimeManager.scale = 0;
        uiCtrl.OpenFail();
        StorePosition();
    }

    /// <summary>
    /// The game runs at half speed for the 2 s before the fail screen opens.
    /// </summary>
    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Accident!");
        DOVirtual.DelayedCall(2, ShowFail);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Half speed and the level-complete sound play for 2 s, then ShowWinUI builds the win screen.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        TimeManager.scale = 0.5f;
        DarkTonic.MasterAudio.MasterAudio.StopAllPlaylists();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI);
    }

    /// <summary>
    /// Restores the view from the index saved in PlayerPrefs.
    /// </summary>
    public void ResetCamera()
    {
        followCamera.ChangeCameraByName(cameraList[PlayerPrefs.GetInt("NowCamera")]);
    }

    public void ChangeGetOnBusCamera()
    {
        // Leaving "FristCamera" for the boarding view uses a 0.5 s fade; other views switch
        // directly.
        if (cameraList[nowCameraIndex] == "FristCamera")
        {
            followCamera.ChangeCameraByNameWithFade("GetOnBus", 0.5f, 0);
        }
        else
        {
            followCamera.ChangeCameraByName("GetOnBus");
        }
    }
    /// <summary>
    /// Ignored while the car cannot be controlled. The index wraps, so with 3 cameras it goes 2 to
    /// 0.
    /// </summary>
    public void CameraNextChange()
    {
        if (!userCar.canControl)
            return;
        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        PlayerPrefs.SetInt("NowCamera", nowCameraIndex);
        // The bus info UI is hidden only while the "FristCamera" view is active.
        if (cameraList[nowCameraIndex] == "FristCamera")
        {
            UITween.HideTween("UIBusInfo");
        }
        else
        {
            UITween.ShowTween("UIBusInfo");
        }
        // Fades only when the previous index was "FristCamera". At index 0 the previous entry is
        // not checked and the switch is direct.
        if (nowCameraIndex > 0)
        {
            if (cameraList[nowCameraIndex - 1] == "FristCamera")
            {
                followCamera.ChangeCameraByNameWithFade(cameraList[nowCameraIndex], 0.5f, 0);
            }
            else
            {
                followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
            }
        }
        else
        {
            followCamera.ChangeCameraByName(cameraList[nowCameraIndex]);
        }
    }
    /// <summary>
    /// Every camera button is reset to normal before the pressed one is selected, so only one shows
    /// as selected. The camera name comes from that button's buttonName.
    /// </summary>
    public void ChangeCameraByName(GameObject buttontarget )
    {
        for (int i = 0; i < uiCtrl.cameraButtons.Length; i++)
        {
            uiCtrl.cameraButtons[i].ChangeToNormal();
        }
        nowCameraName = buttontarget.GetComponent<TwoStateButton>().buttonName; 
        buttontarget.GetComponent<TwoStateButton>().ChangeToSelect();
        followCamera.ChangeCameraByName(nowCameraName);
    }
    public void ChangeBackCameraFar()
    {
        // Button 3 is retargeted to "CarBack2". If "CarBack" is showing now, it is pressed again
        // so the view switches at once.
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack2";
        if (followCamera.nowFollowData.name == "CarBack")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

   

    public void ChangeBackCameraNear()
    {
        // The reverse of ChangeBackCameraFar: button 3 goes back to "CarBack" and the view follows
        // if "CarBack2" is active.
        uiCtrl.cameraButtons[3].GetComponent<TwoStateButton>().buttonName = "CarBack";
        if (followCamera.nowFollowData.name == "CarBack2")
        {
            ChangeCameraByName(uiCtrl.cameraButtons[3].gameObject);
        }
    }

    public void ChangeBackCameraAngle45()
    {
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = true;
    }
    public void ChangeBackCameraAngle0()
    {
        if(followCamera != null)
        followCamera.GetComponent<CarBackCameraDeal>().useAngel = false;
    }

    /// <summary>
    /// The win screen is built first, and then the game is frozen behind it.
    /// </summary>
    void ShowWinUI()
    {
        ShowWinUIRatemeCallBack();
        TimeManager.scale = 0;
    }
    
    void ShowWinUIRatemeCallBack()
    {
        StorePosition();
        ShowAD();
        uiCtrl.OpenWin();
        // The win tweens are hidden first so they can animate in later.
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        // Star 1 is awarded for any time left, star 2 for time above g2st, and star 3 for time
        // above g3st; each also sets its mission flag. For example, with g2st 40, g3st 60 and time
        // 50, 2 stars are awarded and showStarFlyTime is 1 + 0.3 + 0.3 = 1.6 s.
        int starCount = 0;
        GameDataEditor.GDELevelDataData nowLevel =
            Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel);
        float showStarFlyTime = 1;
        if (time > 0)
        {
            showStarFlyTime += 0.3f;
            UITween.ShowTween("Star1");
            ++starCount;
            nowLevel.mission1Completed = true;
        }
        if (time > Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel).g2st)
        {
            UITween.ShowTween("Star2");
            showStarFlyTime += 0.3f;
            ++starCount;
            nowLevel.mission2Completed = true;
        }
        if (time > Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel).g3st)
        {
            UITween.ShowTween("Star3");
            showStarFlyTime += 0.3f;
            ++starCount;
            nowLevel.mission3Completed = true;
        }
        // Star money is paid only for stars beyond the stored best. With a stored 1 and a new 3,
        // newStars is 2 and bonus is 2 * money. When the best is not improved, both keep their
        // field values, which are 0 on a fresh instance.
        if (starCount >Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel).nowStars)
        {
            newStars = starCount - Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel).nowStars;
            bonus = (starCount-Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel).nowStars)* Main.Singleton().GetNowLevelData(level).money;
            Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel).nowStars = starCount;
        }
        // The next level, where there is one, is unlocked on every win, whatever the star count.
        Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel + 1)?.isunlcok = true;
        // Passes the star bonus, the time reward, their "xcount,xrate" labels and the goods reward
        // at 400 per item.
        uiCtrl.SetWinInfo(bonus, (int)time * Main.Singleton().GetNowLevelData(level).exmoney, "x"+newStars+",x" + Main.Singleton().GetNowLevelData(level).money, "x"+(int)time + ",x" + Main.Singleton().GetNowLevelData(level).exmoney,NodeCalculate.GetInstance.currnum*400);
        // The total is star bonus + whole seconds left * exmoney + currnum * 400. For example,
        // bonus 200, time 45.7 (cast to 45), exmoney 10 and currnum 2 give 200 + 450 + 800 = 1450.
        // The cast truncates toward zero.
        Main.Singleton().GetUserData().money += bonus + (int)time * Main.Singleton().GetNowLevelData(level).exmoney+NodeCalculate.GetInstance.currnum*400;

        // The win menu waits until every awarded star tween has had its 0.3 s.
        DOVirtual.DelayedCall(showStarFlyTime,()=>
        {
            ShowWinInfoMenu();
        });
        uiCtrl.SetGoodInfo(NodeCalculate.GetInstance.currnum*400,  "x"+NodeCalculate.GetInstance.currnum.ToString()+",x400");
        // The star bonus is left out, so the extra reward repeats only the time and goods parts.
        bonusReward = (int)time * Main.Singleton().GetNowLevelData(level).exmoney + NodeCalculate.GetInstance.currnum*400;
        FreshTip();
        
    }

    // rateme

    [ContextMenu("ShowWinInfoMenu")]
    public void ShowWinInfoMenu()
    {
        // Shows "winOver", then after 0.5 s reports the level to RatemeLevelHandler, whose
        // callback shows the win buttons.
        Debug.Log("ShowWinInfoMenu");
        UITween.ShowTween("winOver");
        DOVirtual.DelayedCall(0.5f, () =>
        {
            RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), ShowWinInfoMenuButton);
        });
    }
    public void ShowWinInfoMenuButton()
    {
        UITween.ShowTween("winOverButton");
    }
    

    /// <summary>
    /// Hides the pressed button, adds bonusReward to money through GetVideoRew, and redraws the
    /// labels with 800 per item. For example, currnum 2 shows 1600.
    /// </summary>
    public void SuccessGetAdditionRewoard(GameObject rewardButton)
    {
        if (rewardButton != null)
        {
            rewardButton.gameObject.SetActive(false);
        }
        GetVideoRew(bonusReward);
        uiCtrl.SetWinInfo(bonus, (int)time * Main.Singleton().GetNowLevelData(level).exmoney*1, "x" + newStars + ",x" + Main.Singleton().GetNowLevelData(level).money, "x" + (int)time + ",x" + Main.Singleton().GetNowLevelData(level).exmoney*1, NodeCalculate.GetInstance.currnum * 800);
        uiCtrl.SetGoodInfo(NodeCalculate.GetInstance.currnum * 800, "x" + NodeCalculate.GetInstance.currnum.ToString() + ",x800");
        RewordText.text = (NodeCalculate.GetInstance.currnum*800).ToString();
        RewordText.gameObject.SetActive(true);
        UITween.SetTweenShow("RewardTextAnimation");
        UITween.ShowTween("RewardTextAnimation");
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");

    }

    public void GetVideoRew( int count)
    {
        Main.Singleton().GetUserData().money += count;
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// Ignored while the car cannot be controlled. Otherwise it shows an interstitial and freezes
    /// the game under the pause menu.
    /// </summary>
    public void ShowPause()
    {
        if (!userCar.canControl)
            return;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }

    /// <summary>
    /// Turns on the mission's star and shows its success text; FailInGameMission does the reverse.
    /// Both refresh the star display.
    /// </summary>
    public void CompleteInGameMission(int index)
    {
        ingameMission.OpenStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.SucceedInfo(index),true);
        ingameMission.FreshStars();
    }

    public void FailInGameMission(int index)
    {
        ingameMission.CloseStar(index);
        uiCtrl.ShowMissionInfo(ingameMission.FailInfo(index),true);
        ingameMission.FreshStars();
    }


    /// <summary>
    /// Every exit saves the car pose and restores TimeManager.scale to 1, since pause, fail and win
    /// leave it at 0 or 0.5.
    /// </summary>
    public void OnMenu()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene("Garage","Loading");
    }

    public void OnReset()
    {
        StorePosition();
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    /// <summary>
    /// With no next level it returns to "Cover". If the next level belongs to another scene it
    /// opens "SceneSelect" without advancing nowlevel. Otherwise it increments nowlevel and opens
    /// "Garage".
    /// </summary>
    public void OnNextLevel()
    {
        StorePosition();
        TimeManager.scale = 1;
        if (Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }
        if (Main.Singleton().GetNowLevelData(Main.Singleton().GetUserData().nowlevel+1).belongscene != Main.Singleton().GetUserData().nowScene)
        {
            Loading.LoadScene("SceneSelect", "Loading");
        }
        else
        {
            Main.Singleton().GetUserData().nowlevel++;
            Loading.LoadScene("Garage", "Loading");
        }
    }
}
