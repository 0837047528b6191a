/*
 * Exercises the game's jobs by driving Engine frame by frame and checking what each job leaves
 * behind. The constructor captures console output, starts the build scenes and enters scene 2.
 * Each test then feeds axis values and button presses through Run and reads the result through
 * small helpers: player position, animator parameters, object counts, the active scene index and
 * lines in the captured log. The helpers resolve through singletons such as
 * PlayerManager.Instance, so they only work once the constructor has loaded the level.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using _Calnoto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played through the example's build scenes, then the rules the jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Holds everything written to Console after the constructor redirects output. xUnit builds a
    /// new instance for every test, so each test's Logged counts see only that test's own output.
    /// </summary>
    private readonly StringWriter _log = new StringWriter();

    // Each test starts the build scenes clean and enters the level.
    public JobTests()
    {
        // Redirected before Engine.Start, so messages written while the scenes start are also
        // counted.
        Console.SetOut(_log);
        Engine.Start(Scenes.Build);
        // Every test assumes scene 2 is active and begins from its starting layout.
        SceneManager.LoadScene(2);
        Run(2);
    }

    /// <summary>
    /// Sets both axes on every call, so an omitted axis argument resets that axis to 0. For
    /// example, Run(10) after Run(20, 1) releases the input. The press is issued once, before the
    /// frame loop, not once per frame.
    /// </summary>
    private static void Run(int frames, float horizontal = 0, float vertical = 0, string press = null)
    {
        Input.SetAxis("Horizontal", horizontal);
        Input.SetAxis("Vertical", vertical);
        if (press != null) Input.Press(press);
        for (var i = 0; i < frames; i++) Engine.Frame();
    }

    private static Transform Player => PlayerManager.Instance.Player.transform;
    private static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();
    private static int Scene => SceneManager.GetActiveScene().buildIndex;
    private static GameObject Find(string name) => GameObject.Find(name);
    private static Vector3 At(string name) => Find(name).transform.position;
    /// <summary>
    /// Parameters returns object, so assertions compare against typed literals such as 5f or true.
    /// 0 would not equal 0f here.
    /// </summary>
    private static object Parameter(string name, string parameter) => Find(name).GetComponent<Animator>().Parameters[parameter];
    /// <summary>
    /// Counts only active objects whose name matches exactly, so destroyed or deactivated copies
    /// drop out of the count.
    /// </summary>
    private static int Count(string name) => Engine.Objects.Count(o => o.activeInHierarchy && o.name == name);
    /// <summary>
    /// Regex.Escape keeps the brackets in tags like "[Audio]" literal. The count is of
    /// non-overlapping occurrences across the whole captured log.
    /// </summary>
    private int Logged(string line) => Regex.Matches(_log.ToString(), Regex.Escape(line)).Count;

    [Fact]
    public void Walk()
    {
        // Twenty frames of full right input are expected to reach x of about 1.9. Precision 2
        // compares after rounding to two decimals.
        Run(20, 1);
        Assert.Equal(1.9f, Player.position.x, 2);
        Assert.Equal(5f, Parameter("Sprite", "Velocity"));
        Assert.False(Find("Sprite").GetComponent<SpriteRenderer>().flipX);
        // Two frames of left input turn the sprite, then five idle frames bring Velocity back to 0
        // while flipX stays set.
        Run(2, -1);
        Run(5);
        Assert.True(Find("Sprite").GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(0f, Parameter("Sprite", "Velocity"));
    }

    [Fact]
    public void JumpOnceFromTheGroundAndLand()
    {
        Run(1, press: "Jump");
        Run(10);
        Assert.True(Player.position.y > 1.5f);
        Assert.Equal(false, Parameter("Sprite", "Grounded"));
        var x = Player.position.x;
        // Jump is pressed again in the air with right input held. The single logged jump sound
        // shows the second press is ignored. The unchanged x shows the test expects no horizontal
        // control while airborne.
        Run(5, 1, press: "Jump");
        Assert.Equal(1, Logged("[Audio] jump"));
        Assert.Equal(x, Player.position.x);
        Run(60);
        // Sixty more frames are expected to land the player back at the ground height of 0.5.
        Assert.Equal(0.5f, Player.position.y, 2);
        Assert.Equal(true, Parameter("Sprite", "Grounded"));
    }

    [Fact]
    public void LookAheadCameraLeadsThePlayerAndEasesBack()
    {
        // Fifty frames moving right, then a hundred idle. The camera should still lead the player
        // by 1.5 to 2.5 units, then ease back to within 0.2 after 250 more frames.
        Run(50, 1);
        Run(100);
        Assert.InRange(At("Main Camera").x - Player.position.x, 1.5f, 2.5f);
        Run(250);
        Assert.InRange(At("Main Camera").x - Player.position.x, -0.2f, 0.2f);
    }

    [Fact]
    public void TrackingCameraHoldsInsideItsBoundaries()
    {
        Run(5, 1);
        // After 5 frames of movement the player is still inside the tracker's bounds, so the
        // camera stays at 0. By 25 frames it has started to follow.
        Assert.Equal(0, At("Tracker Camera").x);
        Run(20, 1);
        Assert.True(At("Tracker Camera").x > 0);
    }

    [Fact]
    public void SmoothCameraFollowsItsTargetOrWarns()
    {
        Run(100);
        Assert.InRange(At("Smooth Camera").x - At("Platform").x, -0.3f, 0.3f);
        // A CameraFollower created with no target warns on each frame. Two frames give two
        // warnings, and the camera stays at x 0.
        var idle = new GameObject("Idle Camera");
        idle.AddComponent<CameraFollower>();
        Run(2);
        Assert.Equal(2, Logged("[Warning] Camera doesn't have a target."));
        Assert.Equal(0, At("Idle Camera").x);
    }

    [Fact]
    public void BillboardTurnsToTheMainCamera() =>
        Assert.Equal(Find("Main Camera").transform.rotation, Find("Billboard").transform.rotation);

    [Fact]
    public void LeverFlipsOnSubmitInsideItsTrigger()
    {
        // Thirty-five frames moving left put the player inside the lever's trigger. Each Submit
        // there toggles the gate's isActive. After walking 30 frames back out, Submit changes
        // nothing.
        Run(35, -1);
        Run(1, press: "Submit");
        Assert.Equal(true, Parameter("Gate", "isActive"));
        Run(1, press: "Submit");
        Assert.Equal(false, Parameter("Gate", "isActive"));
        Run(30, 1);
        Run(1, press: "Submit");
        Assert.Equal(false, Parameter("Gate", "isActive"));
    }

    [Fact]
    public void CoinAddsItsValueAndLeavesAnEffectThatRemovesItself()
    {
        Run(30, 1);
        Assert.Equal(100, UIManager.Instance.Score);
        Assert.Equal("100", Find("Score").GetComponent<Text>().text);
        // The collected coin adds 100 and is gone, leaving three. The effect appears at the coin's
        // x of 3 and removes itself within 50 frames.
        Assert.Equal(3, Count("Coin"));
        Assert.Equal(3, At("Sparkle").x);
        Run(50);
        Assert.Null(Find("Sparkle"));
    }

    [Fact]
    public void StompRemovesTheEnemyFromAboveOnly()
    {
        Run(110, 1);
        Assert.NotNull(Find("Enemy"));
        var sprite = Find("Enemy Sprite").GetComponent<SpriteRenderer>();
        while (Math.Abs(At("Enemy").x - 11.4f) > 0.02f || sprite.flipX) Run(1);
        Run(1, press: "Jump");
        Run(45);
        Assert.Null(Find("Enemy"));
        Assert.NotNull(Find("Poof"));
        Assert.Equal(342, UIManager.Instance.Score);
        Assert.True(Player.position.y > 1);
    }

    [Fact]
    public void WalkingThroughTheEnemyDoesNotStomp()
    {
        // Walking straight through the enemy's position with no jump leaves it alive. The score
        // only holds the 300 collected along the way.
        Run(150, 1);
        Assert.True(Player.position.x > 12.5f);
        Assert.NotNull(Find("Enemy"));
        Assert.Equal(300, UIManager.Instance.Score);
    }

    [Fact]
    public void DoorOpensAtItsMinimumAndJumpLoadsTheNextScene()
    {
        // The label shows the door's minimum before anything is collected.
        Assert.Equal("300 LEFT!!!", Find("Door Label").GetComponent<Text>().text);
        Run(70, 1);
        // Seventy frames moving right collect enough for the door. The player is then placed at
        // the door, so the label switches and Jump loads scene 3.
        Player.position = new Vector3(38, 0.5f, 0);
        Run(2);
        Assert.Equal("DOOR IS OPEN, JUMP!!!", Find("Door Label").GetComponent<Text>().text);
        Run(1, press: "Jump");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void ClosedDoorIgnoresJump()
    {
        // Placed at the door without collecting anything, the player stays below the minimum, so
        // Jump neither loads a scene nor changes the label.
        Player.position = new Vector3(38, 0.5f, 0);
        Run(2);
        Run(1, press: "Jump");
        Run(2);
        Assert.Equal(2, Scene);
        Assert.Equal("300 LEFT!!!", Find("Door Label").GetComponent<Text>().text);
    }

    [Fact]
    public void KillZoneRestartsForThePlayerAndRemovesOtherObjects()
    {
        Assert.Equal(1, Count("Falling Coin"));
        Run(100);
        // Within 100 frames the spawned falling coin reaches the kill zone and is removed.
        Assert.Equal(0, Count("Falling Coin"));
        var player = Player.gameObject;
        player.transform.position = new Vector3(24, -5, 0);
        Run(2);
        // Unity's == treats a destroyed object as null. The player is removed and scene 2 reloads
        // with a new player at x 0.
        Assert.True(player == null);
        Assert.Equal(2, Scene);
        Assert.Equal(0, Player.position.x);
    }

    [Fact]
    public void KillZoneKeepsOtherObjectsWithoutItsFlag()
    {
        // With the flag cleared, the kill zone leaves non-player objects alone, so the coin keeps
        // falling below -7.
        Find("Kill Zone").GetComponent<KillZone2D>().Set("_destroyOtherObjects", false);
        Run(100);
        Assert.True(At("Falling Coin").y < -7);
    }

    [Fact]
    public void MovingPlatformLoopsAndCarriesThePlayer()
    {
        Run(122);
        // The platform travels out to about 26.45 in 122 frames and is back near 21.55 after 121
        // more.
        Assert.InRange(At("Platform").x, 26.4f, 26.5f);
        Run(121);
        Assert.InRange(At("Platform").x, 21.5f, 21.6f);
        // Standing on the platform parents the player to it. Over 40 frames both move by the same
        // amount to 3 decimals, more than one unit. A jump clears the parent.
        Player.position = new Vector3(21.5f, 0.6f, 0);
        Run(10);
        Assert.Equal(Find("Platform").transform, Player.parent);
        var (player, platform) = (Player.position.x, At("Platform").x);
        Run(40);
        Assert.Equal(At("Platform").x - platform, Player.position.x - player, 3);
        Assert.True(Player.position.x > player + 1);
        Run(1, press: "Jump");
        Run(10);
        Assert.Null(Player.parent);
    }

    [Fact]
    public void EnemyPatrolsItsPointsAndFacesRight()
    {
        var sprite = Find("Enemy Sprite").GetComponent<SpriteRenderer>();
        Run(40);
        // Expected patrol positions and facing at 40, 140 and 200 frames from the start.
        Assert.InRange(At("Enemy").x, 9.1f, 9.3f);
        Assert.False(sprite.flipX);
        Run(100);
        Assert.InRange(At("Enemy").x, 10.8f, 11.2f);
        Assert.True(sprite.flipX);
        Run(60);
        Assert.InRange(At("Enemy").x, 11.4f, 11.8f);
        Assert.False(sprite.flipX);
    }

    [Fact]
    public void StairsClimbWithoutGravityUntilJumpOrLeaving()
    {
        // Placed on the stairs, holding up makes the body kinematic and climbs to about 5.4, where
        // it holds with no input. Jump restores physics. After a second jump, four frames moving
        // left are expected to re-enter the stairs, and ten more to leave them.
        Player.position = new Vector3(15, 0.5f, 0);
        Run(50, 0, 1);
        Assert.True(Body.isKinematic);
        Assert.Equal(5.4f, Player.position.y, 1);
        Run(10);
        Assert.Equal(5.4f, Player.position.y, 1);
        Run(1, press: "Jump");
        Assert.False(Body.isKinematic);
        Run(1, press: "Jump");
        Run(4, -1);
        Assert.True(Body.isKinematic);
        Run(10, -1);
        Assert.False(Body.isKinematic);
    }

    [Fact]
    public void HudCountsLifeDownShowsHeartsAndRestartsAtZero()
    {
        var health = Find("Health").GetComponent<Text>();
        Run(50);
        // Life counts down from 60, showing 59 after 50 frames.
        Assert.Equal("59", health.text);
        Find("UI").SendMessage("UpdateHealth", 3);
        // UpdateHealth renders one "<3" per point, joined by spaces, and an empty string for 0.
        Assert.Equal("<3 <3 <3", health.text);
        Find("UI").SendMessage("UpdateHealth", 0);
        Assert.Equal("", health.text);
        // With Life at 1, the next tick reaches zero, the scene restarts, and a new UIManager
        // starts again at 60.
        UIManager.Instance.Life = 1;
        var ui = UIManager.Instance;
        Run(51);
        Assert.True(ui == null);
        Assert.Equal(60, UIManager.Instance.Life);

        // The score animator set in the scene plays, though another Animator comes first under the HUD.
        Engine.Start(Scenes.Build[0], Scenes.Build[1], () => { Scenes.Build[2](); Find("UI").AddComponent<Animator>(); });
        // The rebuilt scene 2 gets an extra Animator added to the UI object, placed before the
        // score's own animator.
        SceneManager.LoadScene(2);
        Run(2);
        Assert.Equal(true, Parameter("Score", "ScoreUp"));
    }

    [Fact]
    public void MusicPlaysOnceThroughSceneLoads()
    {
        // The audio manager survives a scene load as the same instance, with one Music object and
        // one music start logged.
        var music = AudioManager.Instance;
        SceneManager.LoadScene(3);
        Run(2);
        Assert.Same(music, AudioManager.Instance);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Count("Music"));
        Assert.Equal(1, Logged("[Audio] music"));
    }

    [Fact]
    public void LevelFlowLoadsEachSceneOrLogsWhy()
    {
        // Sends the load request to the managers and checks the scene index one frame later.
        void Load(string method, int scene)
        {
            Find("Managers").SendMessage(method);
            Run(1);
            Assert.Equal(scene, Scene);
        }

        Load("RestartCurrent", 2);
        Load("LoadPrevious", 1);
        Load("LoadSplash", 0);
        // Scene 0 has no previous scene, so the request logs an error and stays. Likewise LoadNext
        // from 3 stays, while LoadNextWithLoop wraps from 3 to 0.
        Load("LoadPrevious", 0);
        Load("LoadCredits", 3);
        Load("LoadNext", 3);
        Load("LoadNextWithLoop", 0);
        Load("LoadMenu", 1);
        Load("LoadNext", 2);
        Assert.Equal(1, Logged("[Error] There are no previous Scenes in Build Settings."));
        Assert.Equal(1, Logged("[Error] There are no next Scenes in Build Settings."));
    }

    [Fact]
    public void LevelManagerWithoutIdsLogsAndStays()
    {
        // A LevelManager with no scene ids logs one error per load request and leaves scene 2
        // active.
        var manager = new GameObject("Bare").AddComponent<LevelManager>();
        manager.LoadSplash();
        manager.LoadMenu();
        manager.LoadCredits();
        Run(1);
        Assert.Equal(2, Scene);
        Assert.Equal(1, Logged("[Error] SplashScreen Id isn't defined."));
        Assert.Equal(1, Logged("[Error] Menu Id isn't defined."));
        Assert.Equal(1, Logged("[Error] Credits Id isn't defined."));
    }

    [Fact]
    public void PauseStopsTimeAndQuitEnds()
    {
        // While paused, 100 frames of input move nothing.
        Find("Managers").SendMessage("Pause");
        Run(100, 1);
        Assert.Equal(0, Player.position.x);
        Assert.Null(Find("Health").GetComponent<Text>().text);
        Find("Managers").SendMessage("UnPause");
        Run(10, 1);
        Assert.True(Player.position.x > 0);
        Find("Managers").SendMessage("Quit");
        // Quit only sets Engine.QuitRequested; the test ends normally.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PlayerManagerTakesTheScenePlayerElseThePrefabElseLogs()
    {
        Assert.True(Player.gameObject.activeInHierarchy && Player.CompareTag("Player"));
        // With no Player-tagged object and no prefab, the manager logs and leaves Player null.
        // With a tagged object created before it, the manager adopts that object.
        Engine.Start(() => new GameObject("Manager").AddComponent<PlayerManager>());
        Run(1);
        Assert.Null(PlayerManager.Instance.Player);
        Assert.Equal(1, Logged("[Error] No Player Prefab attached to the PlayerManager. Unable to create the player"));
        GameObject hero = null;
        Engine.Start(() =>
        {
            hero = new GameObject("Hero") { tag = "Player" };
            new GameObject("Manager").AddComponent<PlayerManager>();
        });
        Run(1);
        Assert.Same(hero, PlayerManager.Instance.Player);
    }

    [Fact]
    public void SpawnerSpawnsAtRandomIntervalsUpToItsMaximum()
    {
        // The kill zone is disabled so spawned coins stay and can be counted.
        Find("Kill Zone").SetActive(false);
        // Seeded with time 0, so the first gap is measured from the start. A new time is recorded
        // each time the count rises.
        var times = new System.Collections.Generic.List<float> { 0 };
        for (var frame = 0; frame < 1600; frame++)
        {
            if (Count("Falling Coin") > times.Count) times.Add(Time.time);
            Run(1);
        }
        Assert.Equal(3, Count("Falling Coin"));
        // Each gap between spawns must fall between 5 and 10.05 seconds, and spawning stops at
        // three coins.
        Assert.All(times.Zip(times.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 5f, 10.05f));
    }

    [Fact]
    public void SecondSingletonRemovesItself()
    {
        // The extra EventManager removes itself within a frame, and the original stays the
        // instance.
        var events = EventManager.Instance;
        new GameObject("Extra").AddComponent<EventManager>();
        Run(1);
        Assert.Null(Find("Extra"));
        Assert.Same(events, EventManager.Instance);
    }

    /// <summary>
    /// Exposes RewindEntity's protected queue and rewind state so they can be driven directly.
    /// </summary>
    private class Recorder : RewindEntity<int>
    {
        public int[] Entries => Queue.ToArray();
        public bool Rewinding => IsRewinding;

        public void Record(int value) => Queue.Enqueue(value);

        public void Rewind(bool value) => OnRewind(value);
    }

    [Fact]
    public void RewindReversesTheQueueOnEveryCall()
    {
        var recorder = new GameObject("Recorder").AddComponent<Recorder>();
        Run(1);
        recorder.Record(1);
        recorder.Record(2);
        // Each OnRewind call reverses the queue whether the flag is true or false, and stores the
        // flag as IsRewinding.
        recorder.Rewind(true);
        Assert.Equal(new[] { 2, 1 }, recorder.Entries);
        Assert.True(recorder.Rewinding);
        recorder.Rewind(false);
        Assert.Equal(new[] { 1, 2 }, recorder.Entries);
        Assert.False(recorder.Rewinding);
    }
}
