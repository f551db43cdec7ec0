/*
 * Runs the tap-to-open safe panel: Start stores and hides it in the static panel, Player shows it
 * on touching a safe, and each SafeTap advances a static count. The twentieth tap opens
 * Player.safe, awards ten bottles and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Safe : MonoBehaviour {
    public Sprite[] sprite;
    private Animator anim;
    private Image img;
    private static GameObject panel;
    private static int taps;
    private int difficulty;

    void Start () {
        difficulty = 20;
        anim = GetComponent<Animator> ();
        img = GetComponent<Image>();
        // setActive relies on this, so Start must run before the player reaches a safe.
        panel = gameObject;
        panel.SetActive(false);

	}
    public static void RefreshSafe()
    {
       
            taps = 0;
      

    }

    public static void setActive(bool v)
    {
        panel.SetActive(v);
    }
    public void SafeTap()
    {
        anim.Play("SafeJolting");
        taps++;
        // Cracks show at taps 3, 11 and 18; sprite needs five entries, index 4 being the opened
        // safe.
        switch (taps){
            case 3: 
            img.sprite = sprite[1];  
                break;
            case 11:
                img.sprite = sprite[2];
                break;
            case 18:
                img.sprite = sprite[3];
                break;
            default:
                break;
        }
        if (taps >= difficulty)
        { 
            Sound.playSafeOpen();
            Sound.playBottle();
            Player.safe.GetComponent<SpriteRenderer>().sprite = sprite[4];
            Player.safe.transform.localPosition = new Vector3(-0.06f, -0.1f, 0);
            // SafeOff keeps the opened safe from showing the panel again.
            Player.safe.tag = "SafeOff";
            Player.play10();
            
            Global.Plus10Bottles();
            RefreshSafe();
            img.sprite = sprite[0];
            gameObject.SetActive(false);

        }
        else
        {
            Sound.playSafeTap();
        }
    }

}
