/*
 * Runs scene 0 as Scene0.Load builds it, one xUnit fact for each feature of the running game. Load
 * resets tilt and the static Player.force, loads level 0, steps one frame and caches the Player,
 * its body and Buttons. Facts that change PlayerPrefs call Load again so that the scene is rebuilt
 * from the saved values. Frame turns a list of touch phases into Input.touches and advances 1/30
 * s. The assembly attribute runs facts one at a time, which matters because they share statics
 * such as Global, Input, Time.timeScale and Social.Active.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of scene 0, each run from its start through the example's own scene.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// Cached by Load and replaced on every reload, because each load creates a new Player.
    /// </summary>
    Player player;
    Rigidbody2D body;
    Buttons buttons;

    public SceneTests()
    {
        // A new temp file for each fact instance keeps saved scores from leaking between facts.
        PlayerPrefs.path = Path.GetTempFileName();
        Load();
    }

    void Load()
    {
        Input.acceleration = Vector3.zero;
        // Player.force is static, so a charge left over from an earlier fact would carry into the
        // new scene without this reset.
        Player.force = 0;
        Host.BuildLevel = Scene0.Load;
        Application.LoadLevel(0);
        Frame();
        player = GameObject.Find("Player").GetComponent<Player>();
        body = player.GetComponent<Rigidbody2D>();
        buttons = GameObject.Find("scripts").GetComponent<Buttons>();
    }

    void Play()
    {
        buttons.StartGame();
        Frame();
    }

    /// <summary>
    /// Each phase becomes one Touch, so calling Frame with no arguments means no finger is on the
    /// screen.
    /// </summary>
    internal static void Frame(params TouchPhase[] touches)
    {
        Input.touches = touches.Select(phase => new Touch { phase = phase }).ToArray();
        Host.Frame(1 / 30f);
    }

    static string Shown(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static AudioClip LastSound()
    {
        // Returns null when nothing has played yet.
        return GameObject.Find("Sound").GetComponent<AudioSource>().played.LastOrDefault();
    }

    void PutInAir()
    {
        // The facts treat (20, 20) as airborne: a jump there leaves velocity unchanged and tilt
        // there pushes the player.
        player.transform.position = new Vector3(20, 20, 0);
    }

    [Fact]
    public void StartButtonStartsRunFromSavedProgress()
    {
        PlayerPrefs.SetInt("Highscore", 7);
        PlayerPrefs.SetInt("Bottles", 3);
        Load();
        // A point scored before StartGame is expected to be cleared: StartGame moves the stage
        // from Pause to Playing and resets the score to 0.
        Global.PlusScore();
        Assert.Equal(Global.GameStage.Pause, Global.gameStage());
        Assert.Equal("7", Shown("HighScoreText"));
        Assert.Equal("3", Shown("BottlesText"));
        GameObject panel = GameObject.Find("StartPanel");
        buttons.StartGame();
        Assert.False(panel.activeSelf);
        Assert.Equal(Global.GameStage.Playing, Global.gameStage());
        Assert.Equal(0, Global.GetScore());
    }

    [Fact]
    public void CharacterShapesPlayer()
    {
        Assert.Equal(0.6f, player.GetComponent<BoxCollider2D>().size.x);
        Assert.Equal(1f, player.GetComponent<BoxCollider2D>().size.y);
        Assert.Equal("Dude", player.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.Equal(-0.5f, player.GroundCheck.localPosition.y);
    }

    [Fact]
    public void HeldTouchChargesAndJumpPushesOnlyFromGroundWithOneTouch()
    {
        Play();
        // One Began frame and five Stationary frames, six frames or 0.2 s, are expected to charge
        // 120 and show the same value on the Slider.
        Frame(TouchPhase.Began);
        for (int i = 0; i < 5; i++) Frame(TouchPhase.Stationary);
        Assert.Equal(120, Player.force, 2);
        Assert.Equal(120, GameObject.Find("Slider").GetComponent<Slider>().value, 2);
        // Two touches block the jump. One touch lets it push 120 upward and play the jump clip.
        Input.touches = new Touch[2];
        player.Jump();
        Assert.Equal(0, body.velocity.y);
        Input.touches = new Touch[1];
        player.Jump();
        Assert.Equal(120, body.velocity.y, 2);
        Assert.Equal("jump", LastSound().name);
        // Ending the touch clears force. Charged again in the air, a jump is expected to leave the
        // velocity at the earlier 120.
        Frame(TouchPhase.Ended);
        Assert.Equal(0, Player.force);
        PutInAir();
        Frame(TouchPhase.Began);
        Frame(TouchPhase.Stationary);
        player.Jump();
        Assert.Equal(120, body.velocity.y, 2);
    }

    [Fact]
    public void OverchargeLaunchesThenFails()
    {
        Play();
        Frame(TouchPhase.Began);
        while (body.velocity.y == 0) Frame(TouchPhase.Stationary);
        Assert.Equal(500, body.velocity.y);
        Assert.False(body.freezeRotation);
        Assert.True(Global.Lig);
        // A 0.5 tilt during the launch is expected not to flip the player, while camera damping
        // drops to 0.1 and CamAnchor zooms below size 5.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frame(TouchPhase.Stationary);
        Assert.Equal(1, player.transform.localScale.x);
        Assert.Equal(0.1f, GameObject.Find("Main Camera").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().damping);
        Assert.True(GameObject.Find("CamAnchor").GetComponent<Camera>().orthographicSize < 5);
        while (Time.timeScale > 0.1f) Frame(TouchPhase.Stationary);
        Assert.True(player.L.activeSelf);
        Assert.Equal(0.5f, player.sprite.color.r);
        Assert.Equal(Global.GameStage.Playing, Global.gameStage());
        // A bottle added now is saved by the fail that comes within 100 frames, and the fail also
        // restores timeScale 1 and clears Lig.
        Global.PlusBottles();
        for (int i = 0; i < 100 && Global.gameStage() == Global.GameStage.Playing; i++) Frame(TouchPhase.Stationary);
        Assert.Equal(Global.GameStage.Fail, Global.gameStage());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Global.Lig);
        Assert.Equal(1, PlayerPrefs.GetInt("Bottles"));
    }

    [Fact]
    public void LandingSpawnsTwoHigherPlatformsAndScores()
    {
        Assert.Single(GameObject.FindGameObjectsWithTag("Platform"));
        Play();
        GameObject[] tops = GameObject.FindGameObjectsWithTag("Platform");
        Assert.Equal(2, tops.Length);
        Assert.Equal(0, Global.GetScore());
        Assert.Equal("StartPlatform", GameObject.Find("Plat2").tag);
        // tops[1]'s parent is a spawned copy. Standing 0.4 right of and 0.7 above its Plat2 for
        // one frame scores 1 and retags its Top, Plat1 and Plat2.
        Transform copy = tops[1].transform.parent;
        Transform plat2 = copy.Find("land").Find("Plat2");
        player.transform.position = plat2.position + new Vector3(0.4f, 0.7f, 0);
        Frame();
        Assert.Equal(1, Global.GetScore());
        Assert.Equal(new[] { "StartPlatform", "StartPlatform", "StartPlatform" },
            new[] { copy.Find("Top").tag, copy.Find("land").Find("Plat1").tag, plat2.tag });
        // Skipping the first Platform found leaves the two new copies. Each is 1.4 to 2.4 higher
        // and 1.43 to 2.3 to the side at z 0.2, the first to the left and the second to the right.
        GameObject[] next = GameObject.FindGameObjectsWithTag("Platform").Skip(1).ToArray();
        Assert.Equal(2, next.Length);
        foreach (GameObject top in next)
        {
            Vector3 gap = top.transform.parent.position - copy.position;
            Assert.InRange(gap.y, 1.4f, 2.4f);
            Assert.InRange(System.Math.Abs(gap.x), 1.43f, 2.3f);
            Assert.Equal(0.2f, top.transform.parent.position.z);
        }
        Assert.True(next[0].transform.parent.position.x < copy.position.x);
        Assert.True(next[1].transform.parent.position.x > copy.position.x);
    }

    [Fact]
    public void BottleIsCollectedOnceAndContainerIsNoGround()
    {
        Play();
        Transform container = GameObject.Find("Beer").transform.parent;
        // Two frames with the container at GroundCheck collect the bottle, which shows in
        // BottlesText, the bottle clip, the Plas state and the removed Beer object.
        container.position = player.GroundCheck.position;
        Frame();
        Frame();
        Assert.Equal("1", Shown("BottlesText"));
        Assert.Equal("bottle", LastSound().name);
        Assert.Equal("Plas", player.GetComponent<Animator>().state);
        Assert.Null(GameObject.Find("Beer"));
        // In the air with the emptied container at GroundCheck, a jump changes nothing and no new
        // sound plays, so the container doesn't count as ground.
        PutInAir();
        container.position = player.GroundCheck.position;
        Frame();
        player.Jump();
        Assert.Equal(0, body.velocity.y);
        Assert.Equal("bottle", LastSound().name);
    }

    [Fact]
    public void SafeOpensAtTwentyTapsAndLeavingClosesAndResetsIt()
    {
        Play();
        Transform container = GameObject.Find("Safe").transform.parent;
        // A copy of the safe container, placed 30 to the right, is the first safe. Five taps
        // followed by leaving it close the panel and retag its content SafeOff.
        GameObject other = (GameObject)Object.Instantiate(container.gameObject, new Vector3(30, 0, 0), new Quaternion());
        other.name = "Container";
        Safe safe = Scene0.SafePanel.GetComponent<Safe>();
        Image image = Scene0.SafePanel.GetComponent<Image>();

        other.transform.position = player.GroundCheck.position;
        Frame();
        Assert.True(Scene0.SafePanel.activeSelf);
        for (int i = 0; i < 5; i++) safe.SafeTap();
        player.gameObject.SendMessage("OnTriggerExit2D", other.GetComponent<BoxCollider2D>());
        other.transform.position = new Vector3(30, 0, 0);
        Assert.False(Scene0.SafePanel.activeSelf);
        Assert.Equal("SafeOff", other.transform.GetChild(0).tag);

        // The original safe then opens afresh. Taps 3, 11, 18 and 19 show Safe1, Safe2, Safe3 and
        // Safe3. The 20th tap shows Safe0 and closes the panel, turns the content to Safe4, plays
        // SafePlus10 and adds 10 bottles.
        container.position = player.GroundCheck.position;
        Frame();
        Assert.True(Scene0.SafePanel.activeSelf);
        string[] shown = new string[20];
        for (int i = 0; i < 20; i++)
        {
            safe.SafeTap();
            // A tap that leaves no sprite is recorded as an empty string.
            shown[i] = image.sprite == null ? "" : image.sprite.name;
        }
        Assert.Equal(new[] { "Safe1", "Safe2", "Safe3", "Safe3", "Safe0" }, new[] { shown[2], shown[10], shown[17], shown[18], shown[19] });
        Assert.False(Scene0.SafePanel.activeSelf);
        Assert.Equal("SafeOff", container.GetChild(0).tag);
        Assert.Equal("Safe4", container.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("SafePlus10", player.GetComponent<Animator>().state);
        Assert.Equal(10, Global.GetBottles());
        Assert.Equal("bottle", LastSound().name);
    }

    [Fact]
    public void TiltPushesInAirAndTurnsPastDeadZone()
    {
        Play();
        // A 0.1 tilt on the ground leaves the x velocity at 0. In the air the same tilt gives 1.2
        // without turning, and a 0.5 tilt flips the player and its PlusScore child to scale -1.
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Frame();
        Assert.Equal(0, body.velocity.x);
        PutInAir();
        Frame();
        Assert.Equal(1.2f, body.velocity.x, 3);
        Assert.Equal(1, player.transform.localScale.x);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frame();
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.Equal(-1, player.transform.Find("PlusScore").localScale.x);
    }

    [Fact]
    public void HudShowsScoreBestAndBottles()
    {
        PlayerPrefs.SetInt("Highscore", 1);
        Load();
        Play();
        // Two points over a saved best of 1 lift HighScoreText to 2 in the same frame as Score and
        // PaperScore.
        Global.PlusScore();
        Global.PlusScore();
        Global.PlusBottles();
        Frame();
        Assert.Equal(new[] { "2", "2", "2", "1" },
            new[] { Shown("Score"), Shown("PaperScore"), Shown("HighScoreText"), Shown("BottlesText") });
    }

    [Fact]
    public void ProgressSavedAtFailSurvivesRestart()
    {
        Play();
        Global.PlusScore();
        Global.PlusBottles();
        Global.GameFail();
        // Assigning the path to itself is the restart step. The fact expects the 1 stored at the
        // fail to show after it, not the 0 set just before.
        PlayerPrefs.SetInt("Highscore", 0);
        PlayerPrefs.path = PlayerPrefs.path;
        Load();
        Assert.Equal("1", Shown("HighScoreText"));
        Assert.Equal("1", Shown("BottlesText"));
    }

    [Fact]
    public void SignInOnceThenLeaderboardOnlyWhenSignedIn()
    {
        // The leaderboard call is checked by what it writes to the console, so output is captured
        // here and restored in finally.
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            Assert.IsType<PlayGamesPlatform>(Social.Active);
            Assert.True(GameObject.Find("LiderboardBtn").GetComponent<Button>().interactable);
            // With a Local social platform the leaderboard button is disabled and Liderboard
            // writes nothing.
            Social.Active = new Local();
            Load();
            Assert.False(GameObject.Find("LiderboardBtn").GetComponent<Button>().interactable);
            buttons.Liderboard();
            Assert.Equal("", output.ToString());

            // After PlayGamesPlatform.Activate, a failed run with a best of 100000 makes
            // Liderboard write that best score.
            PlayGamesPlatform.Activate();
            PlayerPrefs.SetInt("Highscore", 100000);
            Load();
            Play();
            Global.GameFail();
            buttons.Liderboard();
            Assert.Contains("best 100000", output.ToString());
        }
        finally
        {
            System.Console.SetOut(console);
        }
    }

    [Fact]
    public void FailButtonRestartsAndCharacterButtonLoadsSceneOne()
    {
        Play();
        Global.PlusScore();
        // Fail resets the score, rebuilds the scene with a new Player and returns to Pause.
        // CharChoose then loads level 1, which has no Player.
        buttons.Fail();
        Frame();
        Assert.Equal(0, Global.GetScore());
        Assert.NotSame(player.gameObject, GameObject.Find("Player"));
        Assert.Equal(Global.GameStage.Pause, Global.gameStage());
        buttons.CharChoose();
        Assert.Equal(1, Application.loadedLevel);
        Assert.Null(GameObject.Find("Player"));
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        Play();
        AudioSource source = GameObject.Find("Sound").GetComponent<AudioSource>();
        // The first toggle mutes, so a jump plays nothing. The second toggle restores sound.
        buttons.sound_on_off();
        player.Jump();
        Assert.Empty(source.played);
        buttons.sound_on_off();
        player.Jump();
        Assert.Single(source.played);
    }

    [Fact]
    public void BackdropFollowsTheRun()
    {
        // A Goust collider is a trigger at the start and becomes solid after one frame with the
        // player at y 0.9.
        GameObject ghost = new GameObject("Ghost", typeof(BoxCollider2D), typeof(Goust));
        Image lightning = GameObject.Find("Lightning").GetComponent<Image>();
        Frame();
        Assert.Equal(0, GameObject.Find("BGChange").transform.localPosition.x);
        Assert.Equal(-775, GameObject.Find("Fon").transform.localPosition.y, 3);
        Assert.True(ghost.GetComponent<BoxCollider2D>().isTrigger);
        player.transform.position = new Vector3(0, 0.9f, 0);
        Frame();
        Assert.False(ghost.GetComponent<BoxCollider2D>().isTrigger);

        Play();
        // Play shifts BGChange to -320.
        Assert.Equal(-320, GameObject.Find("BGChange").transform.localPosition.x, 2);
        int shown = 0;
        // Over 400 frames the lightning image is expected to be enabled in at least 25 of them.
        for (int i = 0; i < 400; i++)
        {
            Frame();
            if (lightning.enabled) shown++;
        }
        Assert.InRange(shown, 25, 16 * 25);
        Assert.Contains(GameObject.Find("HesusText").GetComponent<Text>().text,
            new[] { "Give up!", "Back down!", "Come down!", "You drown!", "It's your fault!", "Calm down" });
        Assert.Equal("Move", GameObject.Find("Hesus").GetComponent<Animator>().state);

        // With Top out of view, the camera and player at y 30 and the run failed, one frame
        // removes Island, sets the EndCanvas plane distance to 2 and moves BGChange to -1120.
        GameObject.Find("Top").SendMessage("OnBecameInvisible", null);
        GameObject.Find("Main Camera").transform.position = new Vector3(0, 30, 0);
        player.transform.position = new Vector3(0, 30, 0);
        Global.GameFail();
        Frame();
        Assert.Null(GameObject.Find("Island"));
        Assert.Equal(2, GameObject.Find("EndCanvas").GetComponent<Canvas>().planeDistance);
        Assert.Equal(-1120, GameObject.Find("BGChange").transform.localPosition.x, 2);
    }
}
