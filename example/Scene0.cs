/*
 * Builds scene 0 in code whenever the engine stub asks for level 0: each object is made with its
 * components, and then its fields are set to point at other objects and values. Load is what
 * Program registers as Host.BuildLevel, Build makes the objects, and Child and Container handle
 * the parenting and the tagged containers. Each component added to an active object wakes its
 * scripts at once, so Awake runs during Build, before the fields set after it. Those fields are
 * all in place by the first frame's Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;

/// <summary>
/// Scene 0 as the engine would load it, built in code: the game's objects, their components and
/// the references between them. Sprites, clips and the animator controller are blank placeholders.
/// </summary>
public static class Scene0
{
    /// <summary>
    /// Hidden by its Safe at the first frame, so GameObject.Find no longer sees it.
    /// </summary>
    public static GameObject SafePanel;

    /// <summary>
    /// Registered with the engine: level 0 is this scene; level 1, the character choice, has no
    /// scripts of its own here and stays empty.
    /// </summary>
    public static void Load(int level)
    {
        if (level == 0) Build();
    }

    static void Build()
    {
        // Global and Buttons share this one object, and Program finds Buttons through its name.
        new GameObject("scripts", typeof(Global), typeof(Buttons)).GetComponent<Buttons>().StartPanel = new GameObject("StartPanel");

        GameObject player = new GameObject("Player", typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Animator), typeof(Player));
        player.GetComponent<Rigidbody2D>().freezeRotation = true;
        // The island's Top sits at the origin, so the player starts 0.6 above it.
        player.transform.position = new Vector3(0, 0.6f, 0);
        Player dude = player.GetComponent<Player>();
        dude.GroundCheck = Child("GroundCheck", player).transform;
        Child("PlusScore", player);
        dude.sprite = Child("Sprite", player).AddComponent<SpriteRenderer>();
        Character character = new GameObject("Character").AddComponent<Character>();
        character.name = "Dude";
        character.animComtroller = new RuntimeAnimatorController { name = "Dude" };
        character.collider = new Vector2(0.6f, 1f);
        dude.character = new[] { character };
        dude.chStuff = new[] { new GameObject("Stuff") };
        dude.L = new GameObject("L");
        dude.L.SetActive(false);

        GameObject camera = new GameObject("Main Camera", typeof(Camera2DFollow), typeof(EndCam));
        camera.GetComponent<Camera2DFollow>().target = player.transform;
        // CamAnchor sits 10 units back on z from the camera object, which Camera2DFollow moves
        // after the player, and it holds the Camera the player is given.
        dude.camAnchor = Child("CamAnchor", camera);
        dude.camAnchor.transform.localPosition = new Vector3(0, 0, -10);
        dude.cam = dude.camAnchor.AddComponent<Camera>();

        GameObject island = new GameObject("Island");
        GameObject top = Child("Top", island);
        // Top is the island's surface: a 2 by 0.2 box centred at the origin.
        top.tag = "Platform";
        top.AddComponent<BoxCollider2D>().size = new Vector2(2, 0.2f);
        top.AddComponent<Drawn>().cam = camera;
        GameObject land = Child("land", island);
        for (int i = 1; i <= 2; i++)
        {
            GameObject plat = Child("Plat" + i, land);
            plat.tag = "Plat";
            // x = 2i - 3 gives -1 for i = 1 and 1 for i = 2, so the two 1-wide boxes span -1.5 to
            // -0.5 and 0.5 to 1.5 under Top.
            plat.transform.localPosition = new Vector3(i * 2 - 3, 0, 0);
            plat.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.2f);
        }

        // The containers stand 4 and 8 units to the right of the island. Only the safe's content
        // gets a SpriteRenderer.
        Container("Beer", new Vector3(4, 0, 0));
        Container("Safe", new Vector3(8, 0, 0)).AddComponent<SpriteRenderer>();
        SafePanel = new GameObject("SafePanel", typeof(Image), typeof(Animator), typeof(Safe));
        SafePanel.GetComponent<Safe>().sprite = new Sprite[5];
        // Five blank sprites, named Safe0 to Safe4, fill the Safe's array.
        for (int i = 0; i < 5; i++) SafePanel.GetComponent<Safe>().sprite[i] = new Sprite { name = "Safe" + i };

        Score score = new GameObject("Score", typeof(Text), typeof(Score)).GetComponent<Score>();
        score.slider = new GameObject("Slider").AddComponent<Slider>();
        // The UI stub clamps the slider's value, so the charge stays between 0 and 400.
        score.slider.maxValue = 400;
        score.paperScore = new GameObject("PaperScore").AddComponent<Text>();
        new GameObject("HighScoreText", typeof(Text), typeof(HighScoreText));
        new GameObject("BottlesText", typeof(Text), typeof(BottlesText));

        Sound sound = new GameObject("Sound", typeof(AudioSource), typeof(Sound)).GetComponent<Sound>();
        sound.jump = new AudioClip { name = "jump" };
        sound.bottle = new AudioClip { name = "bottle" };
        sound.safeTap = new AudioClip { name = "safeTap" };
        sound.safeOpen = new AudioClip { name = "safeOpen" };

        GameObject bg = new GameObject("BGChange", typeof(Image), typeof(BGChange));
        // BGChange and Fon are each given the Image on their own object.
        bg.GetComponent<BGChange>().Bg = bg.GetComponent<Image>();
        GameObject fon = new GameObject("Fon", typeof(Image), typeof(Fon));
        fon.GetComponent<Fon>().fon = fon.GetComponent<Image>();
        // Lightning is made with a RectTransform, because Image.rectTransform casts the object's
        // transform to that type.
        new GameObject("Lightning", typeof(RectTransform), typeof(Image), typeof(Lightning));
        new GameObject("Hesus", typeof(Animator), typeof(Hesus)).GetComponent<Hesus>().text = new GameObject("HesusText").AddComponent<Text>();
        new GameObject("EndCanvas", typeof(Canvas), typeof(EndCanvas));
        new GameObject("LiderboardBtn", typeof(Button), typeof(LiderboardBtn));
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // The stub keeps the local position, which is 0, when parenting, so a new child starts at
        // its parent's position.
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// A container (tag Respawn) holding one thing tagged as it is named.
    /// </summary>
    static GameObject Container(string content, Vector3 position)
    {
        // The container's box takes the stub's default size of 1 by 1, centred on the given
        // position.
        GameObject container = new GameObject("Container", typeof(BoxCollider2D));
        container.tag = "Respawn";
        container.transform.position = position;
        GameObject inside = Child(content, container);
        inside.tag = content;
        // The content is returned, not the container, so callers add their components to the
        // tagged object.
        return inside;
    }
}
