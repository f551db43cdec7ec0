/*
 * Runs the tilt-and-touch jumping character: Update mirrors the sprite by tilt and builds the
 * static force while a touch is held, and Jump spends that force as an upward push. Holding past
 * 400 overcharges instead, spinning the player, zooming and slowing time before Global.GameFail.
 * Every OnGroundCheck call also collects bottles, opens the safe panel and retags platforms so
 * Global spawns the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {

    public Character[] character;
    public GameObject[] chStuff;
    /// <summary>
    /// Shared statically so Score can show it on its slider.
    /// </summary>
    public static float force;
    /// <summary>
    /// Indexes both character and chStuff, so both need an entry at CharN.
    /// </summary>
    public static int CharN;
    public static GameObject stuff;
    public static GameObject safe;
    public Transform GroundCheck;
    public GameObject camAnchor;
    public Camera cam;
    public GameObject L;
    public static int Highscore;

    private static Animator anim;
    /// <summary>
    /// Set once force passes 400 and never cleared in this class; while set, flipping stops and the
    /// fail sequence runs.
    /// </summary>
    private bool overcharged;
    private float timer;

    private Character dude;
    private bool isFacingLeft;
    private Rigidbody2D rig;

    private static Dictionary<string, int> ke;
    private static Dictionary<string, int> kf;

    public SpriteRenderer sprite;

    void Awake()
    {
        Global.SetPlayer(gameObject);
        Global.InitializePlayerPrefs();
    }


    void Start(){
        dude = character[CharN];
        stuff = chStuff[CharN];
        anim = GetComponent<Animator> ();
        rig = GetComponent<Rigidbody2D> ();
        GetComponent<BoxCollider2D> ().size = dude.collider;
        anim.runtimeAnimatorController = dude.animComtroller;
        // Puts the probe at the collider's bottom edge: a height of 1.2 gives -0.6.
        GroundCheck.localPosition  = new Vector2 (0, -(dude.collider.y)/2);

        Global.SetPlayer (gameObject);
        Global.GameStart ();
        Time.timeScale = 1.2f;
        Application.targetFrameRate = 30;
    }
    void FixedUpdate()
    {
        if (!OnGroundCheck () && Global.gameStage () == Global.GameStage.Playing) {
            // Tilt steers only while airborne; here deltaTime is the fixed step, so tilt 0.5 at a
            // 0.02 step adds 3 per step.
            rig.AddForce (new Vector2(Input.acceleration.x * Time.deltaTime*300,0));

        }

    }
void Update (){
        
	anim.SetBool ("grounded", OnGroundCheck ());
        anim.SetBool("Play", Global.isPlaying());
        if (!overcharged)
        {
            // The ±0.2 dead zone stops small tilts from flipping back and forth.
            if (Input.acceleration.x > 0.2f && !isFacingLeft)
            {
                Flip();
            }
            else if (Input.acceleration.x < -0.2f && isFacingLeft)
            {
                Flip();
            }
        }
        if (Global.gameStage() == Global.GameStage.Playing)
        {

            if (Input.touchCount > 0)
            {
                Touch t = Input.GetTouch(0);

                // Began and Ended zero the force, so only later frames of a held touch add to it,
                // at 600 per second of game time.
                switch (t.phase)
                {
                    case TouchPhase.Began:
                        force = 0f;
                        break;
                    case TouchPhase.Ended:
                        force = 0f;
                        break;
                    default:
                        force += Time.deltaTime * 600;
                        break;
                }




            }
            // At 600 per second, force passes 400 after about 0.67 s of game time, so a long hold
            // launches and spins the player instead of jumping.
            if (force > 400f)
            {
                
                
                    rig.AddForce(new Vector2(0, 500));
                    force = 0;
                    overcharged = true;
                    rig.freezeRotation = false;
                    rig.AddTorque(-1);
                
                
            }
            if (overcharged == true)
            {
                force = 0;
                timer += Time.deltaTime;
                // Lerp with fixed arguments always yields (0, 0, -9), so the anchor is set there,
                // not eased.
                camAnchor.transform.localPosition = Vector3.Lerp(new Vector3(0, 0, -10), Vector3.zero, 0.1f);
                if (cam.orthographicSize > 2.0f)
                {
                    cam.orthographicSize -= Time.deltaTime*2;
                }
                    Global.Lig = true;
                    // timer counts scaled time, so at scale 0.04 the last 0.1 takes about 2.5 s of
                    // real time.
                    if (timer > 1f)
                    {
                        sprite.color = new Color(0.5f, 0.5f, 0.5f);
                        Time.timeScale = 0.04f;
                        L.SetActive(true);
                        if (timer > 1.1f)
                        {
                            Time.timeScale = 1f;
                            Global.GameFail();
                        }
                    }
                
            }
        }
    }

	/// <summary>
	/// Tests a circle at GroundCheck with radius half the collider width; any collider other than
	/// the player not tagged Respawn counts as ground. It runs from FixedUpdate, Update and Jump,
	/// so its side effects repeat on every call unless the touched object is retagged.
	/// </summary>
	bool OnGroundCheck (){
		bool grounded = false;
        Collider2D[] c = Physics2D.OverlapCircleAll(new Vector2(GroundCheck.position.x , GroundCheck.position.y), dude.collider.x / 2);
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i].gameObject!=gameObject && c[i].gameObject.tag != "Respawn" )
            {  
                grounded = true;

          }
            if (c[i].gameObject.tag == "Respawn")
            {
                // The container's first child decides the effect: Beer is collected, Safe opens
                // the tapping panel.
                if (c[i].gameObject.transform.childCount > 0 )
                {
                    switch (c[i].gameObject.transform.GetChild(0).tag)
                    {
                        case "Beer":
                            Global.PlusBottles();
                            Sound.playBottle();
                            anim.Play("Plas");
                            // Destroy waits for the frame's end, so the retag keeps later checks
                            // in this frame from counting the bottle again.
                            c[i].gameObject.transform.GetChild(0).tag = "BeerOff";
                            Destroy(c[i].gameObject.transform.GetChild(0).gameObject);
                            break;
                        case "Safe":
                            safe = c[i].gameObject.transform.GetChild(0).gameObject;
                            Safe.setActive(true);
                            break;
                        default:
                            break;
                    }

                 


                }
           }
            if (c[i].gameObject.tag == "Platform" && Global.gameStage() == Global.GameStage.Playing)
            {
                // Retagging the platform and its land pieces to StartPlatform keeps later checks
                // from spawning again.
                Global.PlatSpawn(c[i].transform.parent.gameObject);
                c[i].gameObject.tag = "StartPlatform";
                c[i].gameObject.transform.parent.Find("land").Find("Plat1").tag = "StartPlatform";
                c[i].gameObject.transform.parent.Find("land").Find("Plat2").tag = "StartPlatform";
            }
            else if (c[i].gameObject.tag == "Plat" && Global.gameStage() == Global.GameStage.Playing){
                // Plat pieces sit under a child of the platform root, so the root is the
                // grandparent; the sibling and Top are retagged too.
                Global.PlatSpawn(c[i].transform.parent.parent.gameObject);
                c[i].gameObject.tag = "StartPlatform";
                if (c[i].gameObject.name == "Plat1")
                {
                    c[i].gameObject.transform.parent.Find("Plat2").tag = "StartPlatform";

                }
                else
                {
                   c[i].gameObject.transform.parent.Find("Plat1").tag = "StartPlatform";

                }
                c[i].gameObject.transform.parent.parent.Find("Top").tag = "StartPlatform";

                                 }
        }
        return grounded;
    }
    /// <summary>
    /// Retagging an unopened safe to SafeOff stops it reopening the panel after the player leaves;
    /// opened safes are already SafeOff and are skipped.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Container" && other.gameObject.transform.childCount > 0) {
            switch (other.gameObject.transform.GetChild(0).tag)
            {
                case "Safe":
                    other.gameObject.transform.GetChild(0).tag = "SafeOff";
                    Safe.setActive(false);
                    Safe.RefreshSafe();
                    break;
                default:
                    break;
            }

         }
    }

	public void Jump(){

		// Pushes up by the force built so far, needing ground, at most one touch and a playing
		// game.
		if (OnGroundCheck () && Input.touches.Length <= 1 && Global.isPlaying()) {
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, force));
            Sound.playJump();
		}		
	}
	void Flip()
    {

        isFacingLeft = !isFacingLeft;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
        // Negating PlusScore too cancels the parent's mirror on that child.
        Vector3 plus = transform.FindChild("PlusScore").transform.localScale;
        plus.x *= -1;
        transform.FindChild("PlusScore").transform.localScale = plus;
    }
    public static void play10()
    {
        anim.Play("SafePlus10");
    }


}
