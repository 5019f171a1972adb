using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// The level's missions: the three in-game mission stars, the arrow's targets, and
/// "MissionComplete", posted once when the user car reaches the final point (not after a fail).
/// </summary>
public class InGameMission : MonoBehaviour
{
    public float firstCameraKeepTime;
    public Image[] stars;
    public float reachDistance = 2;
    bool[] starOpen = new bool[3];
    bool completed;

    public void InitData(GDELevelDataData level)
    {
        starOpen = new[] { level.mission1Completed, level.mission2Completed, level.mission3Completed };
        FreshStars();
    }

    public void OpenStar(int index)
    {
        starOpen[index] = true;
    }

    public void CloseStar(int index)
    {
        starOpen[index] = false;
    }

    public void FreshStars()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].color = starOpen[i] ? Color.white : new Color(0.5f, 0.5f, 0.5f);
        }
    }

    public string SucceedInfo(int index)
    {
        return "Mission " + (index + 1) + " completed!";
    }

    public string FailInfo(int index)
    {
        return "Mission " + (index + 1) + " failed!";
    }

    // other: the nearest active mission point, null when none is left; else the final point.
    public Transform GetNearestTarget(Transform car, bool other)
    {
        if (!other)
        {
            return GameObject.FindGameObjectsWithTag("FinalPoint").Select(point => point.transform).FirstOrDefault();
        }
        return GameObject.FindGameObjectsWithTag("MissionPoint").Select(point => point.transform)
            .OrderBy(point => Vector3.Distance(point.position, car.position)).FirstOrDefault();
    }

    void Update()
    {
        var rule = CarParkGameRule.single;
        var final = GetNearestTarget(rule.userCar.transform, false);
        if (!completed && !rule.isFail && final != null && Vector3.Distance(final.position, rule.userCar.transform.position) < reachDistance)
        {
            completed = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }
}
