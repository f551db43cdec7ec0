/*
 * Drives the older onClick controller through xUnit facts in a level that the constructor builds
 * by hand. Build is registered as the level builder, so loading level 0 creates the scripts
 * object, Sound, SafePanel, one platform, rising water and the inactive J character, fills J's
 * fields and then activates it. Each fact starts the run with Play, sets Input fields before each
 * Frame, and delivers collisions and trigger contacts through SendMessage. Enter wraps a tagged
 * child in a collider container so that a pickup can be fired on demand, and Sounds counts the
 * clips that have played.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;

/// <summary>
/// The jobs of the older controller onClick, in a scene of its own on the same Global, Safe and
/// Sound.
/// </summary>
public class OnClickTests
{
    /// <summary>
    /// The onClick component on J; facts read its public fields to check the controller's state
    /// after each step.
    /// </summary>
    onClick dude;
    /// <summary>
    /// J's Rigidbody2D, whose velocity shows the effect of jumps, wind and the overcharge launch.
    /// </summary>
    Rigidbody2D body;
    /// <summary>
    /// Kept so that facts can pass the platform and the water as the other object of a simulated
    /// collision.
    /// </summary>
    GameObject platform;
    GameObject water;

    public OnClickTests()
    {
        // xUnit builds a new instance for each fact, so each fact gets its own temp PlayerPrefs
        // file and saved values such as HighScore don't carry into the next fact.
        PlayerPrefs.path = Path.GetTempFileName();
        // Zero tilt means the settling frame below moves nothing.
        Input.acceleration = Vector3.zero;
        Global.GameStart();
        // The level index is ignored, so LoadLevel(0) yields the scene that Build makes.
        Host.BuildLevel = level => Build();
        Application.LoadLevel(0);
        // One frame with no key held lets the new components start before any fact acts.
        Frame(false);
    }

    void Build()
    {
        // One object carries Global, the Text that the water fact expects to read FAIL!, and
        // Buttons, whose StartGame is what Play calls; dude.scripts points here.
        GameObject scripts = new GameObject("scripts", typeof(Global), typeof(Text), typeof(Buttons));
        scripts.GetComponent<Buttons>().StartPanel = new GameObject("StartPanel");
        Sound sound = new GameObject("Sound", typeof(AudioSource), typeof(Sound)).GetComponent<Sound>();
        sound.jump = new AudioClip { name = "jump" };
        sound.bottle = new AudioClip { name = "bottle" };
        // Found by name in the pickup fact, which expects a safe contact to show it and leaving to
        // hide it.
        new GameObject("SafePanel", typeof(Image), typeof(Animator), typeof(Safe));
        platform = new GameObject("Plat", typeof(BoxCollider2D));
        platform.tag = "Platform";
        // The platform is 2 wide and 0.2 high, so its top face is at y 0.1.
        platform.GetComponent<BoxCollider2D>().size = new Vector2(2, 0.2f);
        water = new GameObject("Water", typeof(BoxCollider2D), typeof(WaterUP));
        water.transform.position = new Vector3(0, -5, 0);

        GameObject j = new GameObject("J", typeof(Rigidbody2D), typeof(Animator));
        // J stays inactive while onClick is added and its references are filled, and it only wakes
        // when SetActive(true) runs at the end of Build.
        j.SetActive(false);
        // With J at 0.6 and GroundCheck 0.5 below it, pointA sits at y 0.1 and pointB at 0.0,
        // straddling the platform's top face.
        j.transform.position = new Vector3(0, 0.6f, 0);
        body = j.GetComponent<Rigidbody2D>();
        // Rotation starts frozen so that the overcharge fact can see the controller release it.
        body.freezeRotation = true;
        dude = j.AddComponent<onClick>();
        GameObject groundCheck = Child("GroundCheck", j, new Vector3(0, -0.5f, 0));
        Child("pointA", groundCheck, new Vector3(-0.2f, 0, 0));
        Child("pointB", groundCheck, new Vector3(0.2f, -0.1f, 0));
        Child("PlasScore", j, Vector3.zero);
        Child("Sprite", j, Vector3.zero).AddComponent<SpriteRenderer>();
        dude.accel = 300;
        dude.movement = 3;
        dude.powerSlide = new GameObject("PowerSlide").AddComponent<Slider>();
        // The overcharge fact expects a launch speed between this maximum of 420 and 450.
        dude.powerSlide.maxValue = 420;
        dude.scripts = scripts;
        dude.RestartPanel = new GameObject("RestartPanel");
        dude.J = new GameObject("JFace", typeof(Image), typeof(Animator)).GetComponent<Image>();
        // The face animator starts disabled so that the water fact can see the fail enable it.
        dude.J.GetComponent<Animator>().enabled = false;
        // jHAHA, FinalPanel and Lightning start inactive so that facts can detect the controller
        // turning them on.
        dude.jHAHA = Hidden("jHAHA");
        dude.Water = water;
        dude.finalPanel = Hidden("FinalPanel");
        dude.finalScore = new GameObject("FinalScore").AddComponent<Text>();
        dude.finalBottle = new GameObject("FinalBottle").AddComponent<Text>();
        dude.finalHighScore = new GameObject("FinalHighScore").AddComponent<Text>();
        dude.AlcoSlider = new GameObject("Alcometer", typeof(Slider), typeof(AlcoScript)).GetComponent<Slider>();
        // The beer fact expects each beer to add 30 and the value to stay capped at this maximum
        // of 100.
        dude.AlcoSlider.maxValue = 100;
        dude.lLight = Hidden("Lightning");
        dude.cam = new GameObject("Camera", typeof(Camera2DFollow));
        // The camera follows J until the overcharge fact expects the target to be cleared.
        dude.cam.GetComponent<Camera2DFollow>().target = j.transform;
        j.SetActive(true);
    }

    /// <summary>
    /// Parents a new empty object under parent at a local offset. Build uses it for J's named
    /// children and the ground-check points, and Enter uses it for the tagged contents of pickups.
    /// </summary>
    static GameObject Child(string name, GameObject parent, Vector3 position)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = position;
        return child;
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// key is the held state and keyDown marks the first frame of a press. Clearing touches leaves
    /// keys as the only input, and each call advances the host by 1/30 s.
    /// </summary>
    static void Frame(bool key, bool keyDown = false)
    {
        Input.anyKey = key;
        Input.anyKeyDown = keyDown;
        Input.touches = new Touch[0];
        Host.Frame(1 / 30f);
    }

    /// <summary>
    /// Calls StartGame on the scripts object, then steps one idle frame so that the game has
    /// started before the fact goes on.
    /// </summary>
    void Play()
    {
        GameObject.Find("scripts").GetComponent<Buttons>().StartGame();
        Frame(false);
    }

    /// <summary>
    /// Returns the size of the Sound AudioSource's played list, which tells whether a jump made a
    /// sound.
    /// </summary>
    static int Sounds()
    {
        return GameObject.Find("Sound").GetComponent<AudioSource>().played.Count;
    }

    /// <summary>
    /// A container holding one thing tagged as it is named, entered by the player.
    /// </summary>
    GameObject Enter(string content, GameObject parent = null)
    {
        // The collider that reaches OnTriggerEnter2D belongs to the container, while the tag sits
        // on its child, and the facts read the child's tag afterwards.
        GameObject container = new GameObject("Container", typeof(BoxCollider2D));
        container.transform.parent = parent == null ? null : parent.transform;
        GameObject inside = Child(content, container, Vector3.zero);
        inside.tag = content;
        // SendMessage runs the handler right away without a physics step, so its effects can be
        // asserted on the next line.
        dude.gameObject.SendMessage("OnTriggerEnter2D", container.GetComponent<BoxCollider2D>());
        return inside;
    }

    [Fact]
    public void TiltMovesAndHeldKeyChargesTheJump()
    {
        Play();
        // A tilt of 0.1 is expected to leave x at 0, while 0.5 moves J 0.05 in one 1/30 s frame,
        // which equals 0.5 × movement 3 × 1/30. Small tilts count as no input.
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Frame(false);
        Assert.Equal(0, dude.transform.position.x);
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frame(false);
        Assert.Equal(0.05f, dude.transform.position.x, 4);
        Input.acceleration = Vector3.zero;
        // One press frame plus nine held frames, ten frames or 1/3 s in all, are expected to
        // charge force2 to 266.67 and show the same value on powerSlide.
        Frame(true, true);
        for (int i = 0; i < 9; i++) Frame(true);
        Assert.Equal(266.67f, dude.force2, 1);
        Assert.Equal(266.67f, dude.powerSlide.value, 1);
        // Jump turns the charge into upward velocity of the same size and plays one sound. The
        // next frame without the key clears force2.
        dude.Jump();
        Assert.Equal(266.67f, body.velocity.y, 1);
        Assert.Equal(1, Sounds());
        Frame(false);
        Assert.Equal(0, dude.force2);

        // Moved away from the platform, J is airborne. With wind on, tilt and wind together are
        // expected to give an x velocity of 7. A jump in the air clears the charge and makes no
        // new sound, so the count stays at 1.
        dude.transform.position = new Vector3(20, 20, 0);
        onClick.Wind = true;
        onClick.WindForce = 60;
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frame(false);
        Assert.Equal(7, body.velocity.x, 3);
        Frame(true, true);
        Frame(true);
        dude.Jump();
        Assert.Equal(0, dude.force2);
        Assert.Equal(1, Sounds());
    }

    [Fact]
    public void OverchargeStrikesThenReleasesTheCamera()
    {
        Play();
        // Holding the key until J leaves the ground: the charge runs past the bar's maximum and
        // launches J by itself.
        Frame(true, true);
        while (body.velocity.y == 0) Frame(true);
        Assert.InRange(body.velocity.y, 420, 450);
        Frame(false);
        while (Time.timeScale == 1) Frame(false);
        Assert.True(dude.lLight.activeSelf);
        Assert.Equal(dude.transform.position.y, dude.lLight.transform.position.y);
        Assert.Equal(0.4f, dude.transform.Find("Sprite").GetComponent<SpriteRenderer>().color.r);
        Assert.False(body.freezeRotation);
        // Allows up to 200 frames for the lightning to end. Afterwards time runs at 1 again, the
        // water speed is 4 and the camera no longer follows J.
        for (int i = 0; i < 200 && dude.lLight.activeSelf; i++) Frame(false);
        Assert.False(dude.lLight.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(4, water.GetComponent<WaterUP>().WaterSpeed);
        Assert.Null(dude.cam.GetComponent<Camera2DFollow>().target);
    }

    [Fact]
    public void EachNewContactWithAPlatformSpawnsAndScores()
    {
        Play();
        Assert.Single(GameObject.FindGameObjectsWithTag("Platform"));
        // The first contact is expected to add a copy tagged Platform, score 1 and retag the
        // touched platform StartPlatform.
        dude.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = platform });
        Frame(false);
        GameObject[] copies = GameObject.FindGameObjectsWithTag("Platform");
        Assert.Equal(2, copies.Length);
        Assert.Equal(1, Global.GetScore());
        Assert.Equal("StartPlatform", platform.tag);
        // Standing J on the copy for a frame without a contact message leaves the score at 1, so
        // only OnCollisionEnter2D scores.
        dude.transform.position = copies[0].transform.position + new Vector3(0, 0.6f, 0);
        Frame(false);
        Assert.Equal(1, Global.GetScore());
        dude.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = copies[0] });
        Frame(false);
        Assert.Equal(2, Global.GetScore());
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Platform").Length);
    }

    [Fact]
    public void PickupsActByWhatTheContainerHolds()
    {
        // Before Play a beer changes nothing.
        Enter("Beer");
        Assert.Equal(0, dude.intBeer);
        Play();
        // After Play, a beer raises the alcometer by 30, counts one bottle, retags the content
        // BeerOff and hides it, plays Plas and plays the bottle clip.
        GameObject beer = Enter("Beer");
        Assert.Equal(30, dude.AlcoSlider.value);
        Assert.Equal(1, dude.intBeer);
        Assert.Equal("BeerOff", beer.tag);
        Assert.False(beer.activeSelf);
        Assert.Equal("Plas", dude.GetComponent<Animator>().state);
        Assert.Equal("bottle", GameObject.Find("Sound").GetComponent<AudioSource>().played[0].name);
        // With the alcometer full, one more beer is expected to raise intBeer from 1 to 3 and keep
        // the value at 100.
        dude.AlcoSlider.value = 100;
        Enter("Beer");
        Assert.Equal(3, dude.intBeer);
        Assert.Equal(100, dude.AlcoSlider.value);

        // Entering a safe stores its content in the static onClick.safe. Leaving through its
        // container hides SafePanel and retags the content SafeOff.
        GameObject safe = Enter("Safe");
        GameObject panel = GameObject.Find("SafePanel");
        Assert.NotNull(panel);
        Assert.Same(safe, onClick.safe);
        dude.gameObject.SendMessage("OnTriggerExit2D", safe.transform.parent.GetComponent<BoxCollider2D>());
        Assert.False(panel.activeSelf);
        Assert.Equal("SafeOff", safe.tag);

        // The Fire container sits under Stand beside land. Touching it is expected to set an
        // upward velocity of 200, disable land's collider and retag the content BeerOff.
        GameObject stand = new GameObject("Stand");
        GameObject land = Child("land", stand, Vector3.zero);
        land.AddComponent<BoxCollider2D>();
        GameObject fire = Enter("Fire", stand);
        Assert.Equal(200, body.velocity.y);
        Assert.False(land.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("BeerOff", fire.tag);
    }

    [Fact]
    public void WaterEndsTheRunAndSavesTheBest()
    {
        WaterUP rising = water.GetComponent<WaterUP>();
        rising.WaterSpeed = 3;
        // Before Play a water contact shows no restart panel.
        dude.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = water });
        Assert.False(dude.RestartPanel.activeSelf);
        Play();
        // At WaterSpeed 3, one 1/30 s start frame lifts the water 0.1 from -5. The same -4.9 after
        // the fail frame shows that the water has stopped.
        Assert.Equal(-4.9f, water.transform.position.y, 4);
        Global.PlusScore();
        Global.PlusScore();
        dude.intBeer = 2;
        dude.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = water });
        Assert.True(dude.RestartPanel.activeSelf);
        Assert.True(dude.finalPanel.activeSelf);
        // The water's contact before the start was the new contact that scored the platform below.
        Assert.Equal(new[] { "score:3", "2", "HighScore:3", "FAIL!" },
            new[] { dude.finalScore.text, dude.finalBottle.text, dude.finalHighScore.text, dude.scripts.GetComponent<Text>().text });
        Assert.True(dude.J.GetComponent<Animator>().enabled);
        Assert.True(dude.jHAHA.activeSelf);
        Assert.Equal(Global.GameStage.Fail, Global.gameStage());
        // The best score and the bottle count are written to this fact's temp PlayerPrefs file at
        // the fail.
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("BeerBottles"));
        Frame(false);
        Assert.Equal(-4.9f, water.transform.position.y, 4);
    }
}
