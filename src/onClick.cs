/*
 * Player controller driven by accelerometer tilt: tilt past 0.2 in either direction flips the
 * sprite, steers in the air by force and walks on the ground by translation. Holding any key
 * charges force2 at 800 per second; once the charge passes 420, the player jumps with that force
 * and Update starts a timed strike sequence. OnGroundCheck runs in FixedUpdate, sets mGrounded and
 * spawns platforms through Global. Container triggers apply beer, safe and fire effects, and
 * touching water while playing ends the run. Best score and bottles are saved under keys separate
 * from Global's.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class onClick : MonoBehaviour
{
    public float rad = 25f;
    public float force;
    public float force2;
    public Slider powerSlide;
    public bool forcePower;
    public float accel;
    public float movement;
    public GameObject scripts;
    CharacterController controller;
    bool mGrounded;
    Transform GroundCheck;
    public GameObject RestartPanel;
    public bool Play = false;
    public Image J;
    public GameObject jHAHA;
    bool isFacingLeft;
    public int intBeer;
    public GameObject Water;
    public GameObject finalPanel;
    public Text finalScore;
    public Text finalBottle;
    int HighScore;
    public Text finalHighScore;
    public static int BeerBottles;
    public Slider AlcoSlider;
    /// <summary>
    /// Set from outside this class; while Wind is true, each airborne frame adds WindForce scaled
    /// by deltaTime.
    /// </summary>
    public static bool Wind;
    public static float WindForce;
    /// <summary>
    /// Holds the last non-water contact from OnCollisionEnter2D; OnGroundCheck needs it to be
    /// non-null before it spawns platforms.
    /// </summary>
    public Collision2D collision;
    public AudioClip jumAud;
    public AudioClip bottle;
    public static GameObject safe;
    public static Animator anim = null;

    void Start()
    {
        Wind = false;
        // timeScale persists across scene loads, so this undoes the 0.1 slow motion if a reload
        // happens during it.
        Time.timeScale = 1;
        if (!PlayerPrefs.HasKey("HighScore")) { PlayerPrefs.SetInt("HighScore", 0); }
        if (!PlayerPrefs.HasKey("BeerBottles")) { PlayerPrefs.SetInt("BeerBottles", 0); }
        HighScore = PlayerPrefs.GetInt("HighScore");
        BeerBottles = PlayerPrefs.GetInt("BeerBottles");
        anim = GetComponent<Animator>();
        PlayerPrefs.SetString("Last", gameObject.name);
    }

    /// <summary>
    /// Awake runs before Start and before the first FixedUpdate, so GroundCheck is found before
    /// OnGroundCheck uses it.
    /// </summary>
    void Awake()
    {
        RestartPanel.SetActive(false);
        GroundCheck = transform.Find("GroundCheck");

    }

  
    void FixedUpdate()
    {
        OnGroundCheck();
        Play = Global.isPlaying();

        anim.SetBool("grounded", mGrounded);
        anim.SetFloat("Speed", Mathf.Abs(Input.acceleration.x));
        anim.SetBool("Play", Play);
    }
    void Update()
    {
        if (Input.acceleration.x > 0.2f && !isFacingLeft)
            Flip();
        else if (Input.acceleration.x < -0.2f && isFacingLeft)
            Flip();
        
     


        // Airborne, tilt and any wind push the player by force scaled by deltaTime; grounded, tilt
        // past 0.2 moves the transform directly, but only while playing.
        if (!mGrounded)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(Input.acceleration.x * accel * Time.deltaTime, 0));
            if(Wind)
            {
                GetComponent<Rigidbody2D>().AddForce(new Vector2(WindForce * Time.deltaTime, 0));
            }
        }
            
        else if (Global.isPlaying())

            if (Mathf.Abs(Input.acceleration.x) > 0.2f)
                gameObject.transform.Translate(Input.acceleration.x * movement * Time.deltaTime, 0, 0);

        // A new press zeroes the charge, and releasing every key cancels it further down.
        if (Input.anyKeyDown)
        {
            force2 = 0;
            forcePower = true;
        }

        if (forcePower && Play && mGrounded)
        {
            // At 800 per second the charge passes 420 after about 0.525 s of holding while
            // grounded and playing; force2 is then used as the jump force before it is zeroed.
            force2 = force2 + (Time.deltaTime * 800);
            if(force2>420)
            {
                mLight = true;
                Jump();
                force2 = 0;
            }
        }
        if (!Input.anyKey)
        {
            forcePower = false;
            force2 = 0;
        }

        powerSlide.value = force2;
        // LTime counts from the charged jump; after 0.6 s the strike appears along with slow
        // motion, a grey sprite and free rotation.
        if (mLight)
        {
            LTime += Time.deltaTime;
            if(LTime>0.6f)
            {
                lLight.transform.position = transform.position;
                lLight.SetActive(true);
                Time.timeScale = 0.1f;
                transform.Find("Sprite").GetComponent<SpriteRenderer>().color = new Color(0.4f, 0.4f, 0.4f);
                GetComponent<Rigidbody2D>().freezeRotation = false;
                GetComponent<Rigidbody2D>().AddTorque(0.1f);

                // deltaTime is scaled by timeScale 0.1, so the 0.2 s from 0.6 to 0.8 takes about 2
                // real seconds. From then on, each frame ends at normal speed with water speed 4
                // and the camera no longer following.
                if (LTime>0.8f)
                {
                    Time.timeScale = 1f;
                    lLight.SetActive(false);
                    Water.GetComponent<WaterUP>().WaterSpeed = 4;
                    cam.GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = null;
                }
            }
        }

    }




    public void Jump()
    {
        if (mGrounded && Play && Input.touches.Length <= 1)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, force2));
            Sound.playJump();
        }
           
    }


    /// <summary>
    /// Ground is any collider overlapping the box between the child points pointA and pointB,
    /// except the player itself and objects tagged Respawn.
    /// </summary>
    void OnGroundCheck()
    {
        mGrounded = false;
        Transform pointA = GroundCheck.Find("pointA");
        Transform pointB = GroundCheck.Find("pointB");
        Collider2D[] collidres = Physics2D.OverlapAreaAll(pointA.position, pointB.position);
        for (int i = 0; i < collidres.Length; i++)
        {
            if (collidres[i].gameObject != gameObject && collidres[i].gameObject.tag != "Respawn")
            {
                mGrounded = true;

            }
            // Retagging to "StartPlatform" makes PlatSpawn run once per platform. Clearing collision
            // means a new contact is needed before the next one.
            if (collidres[i].gameObject.tag == "Platform" && collision != null)
            {
                Global.PlatSpawn(collidres[i].gameObject);
                collidres[i].gameObject.tag = "StartPlatform";
                collision = null;
            }
                
        }
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Water during play ends the run; every other contact, including water outside play, is
        // stored for OnGroundCheck.
        if (coll.gameObject.name == "Water" && Global.isPlaying() == true)
        {
            Fail();
        }
        else
            collision = coll;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "Container" && Global.isPlaying() == true)
        {
          if(coll.gameObject.transform.childCount > 0)
          {
              // The first child's tag selects the effect; retagging it afterwards stops the same
              // container from firing again.
              switch (coll.gameObject.transform.GetChild(0).tag)
             {
                  case "Beer":
                      Alcometr(coll);
                      anim.Play("Plas");
                      coll.gameObject.transform.GetChild(0).tag = "BeerOff";
                      Sound.playBottle();
                      break;
                  case "Safe":
                      Safe.setActive(true);
                      safe = coll.gameObject.transform.GetChild(0).gameObject;
                      break;

                  case "Fire":
                      GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 200));
                      // Disables the collider of the sibling named land so the player no longer
                      // stands on it.
                      coll.gameObject.transform.parent.Find("land").GetComponent<BoxCollider2D>().enabled = false;
                      coll.gameObject.transform.GetChild(0).tag = "BeerOff";
                      break;
                       
                    default:
                      break;

             }

          }
        }
    }

    /// <summary>
    /// Retagging to "SafeOff" keeps the panel from reopening when the player re-enters.
    /// Safe's tap count is zeroed as well.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.name == "Container")
        {
            if(other.gameObject.transform.childCount > 0)
            {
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
    }

    /// <summary>
    /// Each bottle adds 1 to intBeer and 30 to the slider; while AlcoScript's debuf is set, the
    /// slider is left unchanged and intBeer gets 2 instead.
    /// </summary>
    void Alcometr(Collider2D coll)
    {
        coll.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        intBeer += 1;
        if (AlcoSlider.GetComponent<AlcoScript>().debuf == false)
        {
            AlcoSlider.value += 30;
        }
        else
        {
            intBeer += 1;
        }
            

    }

    /// <summary>
    /// The child PlasScore is negated too, which cancels the parent's mirroring so it is not shown
    /// flipped.
    /// </summary>
    void Flip()
    {
        isFacingLeft = !isFacingLeft;
        Vector3 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
        Vector3 s = transform.FindChild("PlasScore").transform.localScale;
        s.x *= -1;
        transform.FindChild("PlasScore").transform.localScale = s;
    }

    /// <summary>
    /// The score is read from Global before the label is overwritten with "FAIL!". Global.AddScore
    /// runs only on a new best.
    /// </summary>
    void Fail()
    {
        RestartPanel.SetActive(true);
        // GameFail does not reset Score, so the reads below still see this run's total.
        Global.GameFail();
        finalScore.text = "score:" + Global.GetScore();
        // Adds this run's bottles to the stored total; for example, 10 stored plus 3 collected
        // shows 13.
        BeerBottles += intBeer;
        finalBottle.text = "" + BeerBottles;
        if (Global.GetScore() > HighScore)
        {
            HighScore = Global.GetScore();
            Global.AddScore(HighScore);
        }


        finalHighScore.text = "HighScore:" + HighScore;
        scripts.GetComponent<Text>().text = "FAIL!";
        J.GetComponent<Animator>().enabled = true;
        jHAHA.SetActive(true);
        Water.GetComponent<WaterUP>().Finish = true;
        finalPanel.SetActive(true);
        PlayerPrefs.SetInt("BeerBottles", BeerBottles);
        PlayerPrefs.SetInt("HighScore", HighScore);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Money is pinned to 7, so no member has the value 6.
    /// </summary>
    public enum obj
    {
        Beer,
        CD,
        Battarey,
        Bannana,
        RUM,
        Med,

        Money = 7
    }

    /// <summary>
    /// mLight marks that a fully charged jump happened, and LTime times the strike sequence from
    /// that point.
    /// </summary>
    bool mLight;
    float LTime;

    /// <summary>
    /// lLight is moved to the player and shown during the strike, and cam loses its follow target
    /// at the end.
    /// </summary>
    public GameObject lLight;
    public GameObject cam;
    public obj type;
}
