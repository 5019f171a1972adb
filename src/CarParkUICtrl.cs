/*
 * Writes the level's texts and shows or hides its panels. The panels are UITween elements found by
 * name, while the text fields are assigned by the scene. The win panel is filled by two calls:
 * SetWinInfo fills the star, time and total texts, and SetGoodInfo fills the goods texts.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's UI: best time, camera buttons, messages, and the fail, pause and win panels.
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    public Text bestTime;
    public TwoStateButton[] cameraButtons;
    public Text infoText;
    public Text missionInfoText;
    public Text starMoneyText;
    public Text timeMoneyText;
    public Text starText;
    public Text timeText;
    public Text goodsMoneyText;
    public Text goodsText;
    public Text totalMoneyText;

    // "mm:ss"
    public string GetTimeString(float seconds)
    {
        // The cast truncates, so 125.7 becomes 125, which prints as "02:05". An hour prints as
        // "60:00".
        int whole = (int)seconds;
        return (whole / 60).ToString("00") + ":" + (whole % 60).ToString("00");
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        // The tween is found by the text object's own name, so that object must carry a UITween,
        // as the scene's "Info" does.
        UITween.ShowTween(infoText.name);
    }

    public void ShowMissionInfo(string info, bool show)
    {
        missionInfoText.text = info;
        missionInfoText.gameObject.SetActive(show);
    }

    public void OpenFail()
    {
        UITween.ShowTween("FailPanel");
    }

    public void OpenWin()
    {
        UITween.ShowTween("WinPanel");
    }

    public void OpenPause()
    {
        UITween.ShowTween("PausePanel");
    }

    public void ClosePause()
    {
        UITween.HideTween("PausePanel");
    }

    // The total is star money + time money + goods money.
    public void SetWinInfo(int starMoney, int timeMoney, string star, string time, int goodsMoney)
    {
        starMoneyText.text = starMoney.ToString();
        timeMoneyText.text = timeMoney.ToString();
        starText.text = star;
        timeText.text = time;
        // goodsMoney enters only the total here, so 30 + 20 + 10 shows "60". Its own text is
        // written by SetGoodInfo.
        totalMoneyText.text = (starMoney + timeMoney + goodsMoney).ToString();
    }

    public void SetGoodInfo(int goodsMoney, string goods)
    {
        goodsMoneyText.text = goodsMoney.ToString();
        goodsText.text = goods;
    }
}
