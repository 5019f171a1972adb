/*
 * Help screen that plays its show tween on enable and leads to Cover or LevelSelect.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour
{
 

    // Use this for initialization
    void OnEnable()
    {
      UITween.ShowTween("Help");
    }

	

    public void OnBack()
    {
        ChangeScene.StartChange("Cover");
    }

    public void OnPlay()
    {
        ChangeScene.StartChange("LevelSelect");
    }



}
