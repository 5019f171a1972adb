/*
 * Scene tests that use GameTest's Load and Run to check the help panel's scale-in and scene
 * changes, and a passenger's walking, settling, grounding and voice lines. Passenger tests build a
 * ground collider and a passenger by hand in the LevelSelect scene. They then advance time with
 * Run and assert on position, Animator state and the MasterAudio sounds list.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class HelpTests : GameTest
{
    [Fact]
    public void TheHelpPanelShowsOnEnableAndLeaves()
    {
        Load("Cover");
        var help = Object.FindObjectsOfType<HelpCtrl>(true)[0];
        // Turning the panel off and on again runs its enable step, which the next assert shows
        // restarts the scale from zero.
        help.gameObject.SetActive(false);
        help.gameObject.SetActive(true);
        Assert.Equal(Vector3.zero, help.transform.localScale);
        // After 0.3 s the scale-in has reached full size.
        Run(0.3f);
        Assert.Equal(Vector3.one, help.transform.localScale);
        help.OnPlay();
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        help.OnBack();
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}

public class PassengerTests : GameTest
{
    // A passenger at (-5, 1, 0) on a ground whose top is at y 0, on layer 3.
    static DancePeople Passenger()
    {
        Load("LevelSelect");
        var ground = new GameObject("Ground") { layer = 3 };
        var box = ground.AddComponent<BoxCollider>();
        box.size = new Vector3(100, 1, 100);
        // A height of 1 centred at -0.5 puts the top face at y 0, the ground height the passenger
        // tests expect.
        box.center = new Vector3(0, -0.5f, 0);
        var passenger = new GameObject("Passenger");
        passenger.transform.position = new Vector3(-5, 1, 0);
        passenger.AddComponent<Animator>();
        var people = passenger.AddComponent<DancePeople>();
        // This mask bit matches the ground's layer 3.
        people.groundLayer = 1 << 3;
        people.tranlateSpeed = 4;
        Run(0.1f);
        return people;
    }

    static Transform[] Points()
    {
        var points = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            points[i] = new GameObject("Point").transform;
            // The points sit at z 0, 4 and 8, each 4 apart.
            points[i].position = new Vector3(0, 0, i * 4);
        }
        return points;
    }

    [Fact]
    public void GetOnModePassesEveryPointAndLeaves()
    {
        var people = Passenger();
        people.WalkToTarget(Points());
        // Starting the walk drops the passenger from y 1 straight onto the ground.
        Assert.Equal(0, people.transform.position.y, 3);
        Run(1.5f);
        Assert.Equal("UphillWalk", people.GetComponent<Animator>().state);
        // By 3.5 s in total, the passenger has passed the last point and deactivated itself.
        Run(2);
        Assert.False(people.gameObject.activeSelf);
    }

    [Fact]
    public void OtherwiseItSettlesOnTheLastPointAndStands()
    {
        var people = Passenger();
        // Clearing this flag makes the walk end standing on the last point instead of leaving.
        people.isGetOn = false;
        var points = Points();
        points[2].eulerAngles = new Vector3(0, 90, 0);
        people.WalkToTarget(points);
        Run(3.5f);
        Assert.True(people.isOver);
        Assert.Equal("IdleStand", people.GetComponent<Animator>().state);
        Assert.True(Vector3.Distance(points[2].position, people.transform.position) < 0.05f);
        // The final facing copies the last point's 90 degree yaw.
        Assert.Equal(90, people.transform.eulerAngles.y, 1);
        people.transform.position = new Vector3(-5, 1, 0);
        // Fresh points at the same positions, so a second walk ends on the same spot.
        people.WalkToTarget(Points());
        Run(3.5f);
        Assert.True(Vector3.Distance(points[2].position, people.transform.position) < 0.05f);
    }

    [Fact]
    public void WalkingForwardEasesDownToTheGroundUntilRecovered()
    {
        var people = Passenger();
        people.WalkToForward();
        Run(0.2f);
        // In 0.2 s z moves 0.2 forward, while y is still easing from 1 toward 0.
        Assert.Equal(0.2f, people.transform.position.z, 3);
        Assert.InRange(people.transform.position.y, 0.5f, 0.7f);
        Assert.Equal("IdleWalk", people.GetComponent<Animator>().state);
        people.RecoverWalkFinishAnimaition();
        Run(0.5f);
        // An unchanged z shows that recovering stopped the forward walk.
        Assert.Equal(0.2f, people.transform.position.z, 3);
        Assert.Equal("IdleStand", people.GetComponent<Animator>().state);
    }

    [Fact]
    public void HandUpAndByeSayARandomLine()
    {
        var people = Passenger();
        people.helloAudio = new[] { "Hello" };
        people.byeAudio = new[] { "Bye" };
        people.HandUp();
        people.PlayByeAudio();
        Assert.Equal("HandUp", people.GetComponent<Animator>().state);
        Assert.Equal(new[] { "Hello", "Bye" }, MasterAudio.sounds);
        // With empty line lists, neither call adds a sound, so the count stays 2.
        people.helloAudio = people.byeAudio = new string[0];
        people.HandUp();
        people.PlayByeAudio();
        Assert.Equal(2, MasterAudio.sounds.Count);
    }
}
