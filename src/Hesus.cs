using UnityEngine;
using UnityEngine.UI;
using System;

public class Hesus : MonoBehaviour {

    public Text text;
    Animator anim;

    float i;
    float R;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        i = 0;
        // The first taunt comes after 5 to 15 s of play. Later taunts come every 15 to 30 s.
        R = UnityEngine.Random.Range(5f, 15f);
    }

    // Update is called once per frame
    void Update () {
        if(Global.gameStage() == Global.GameStage.Playing)
        {
            // The timer only advances while Playing, so pauses hold it where it is.
            i += Time.deltaTime;
            if(i > R)
            {
                text.text = RandText();
                anim.Play("Move");
                R = UnityEngine.Random.Range(15f, 30f);
                i = 0;
            }
        }
	}
    string RandText()
    {
        string a = "Cmon dude";
        // The integer Range excludes 6, so the cases cover every draw and "Cmon dude" is never
        // returned.
        switch (UnityEngine.Random.Range(0, 6))
        {
            case 0:

                a = "Give up!";
                break;
            case 1:

                a = "Back down!";
                break;
            case 2:

                a = "Come down!";
                break;
            case 3:

                a = "You drown!";
                break;
            case 4:

                a = "It's your fault!";
                break;
            case 5:

                a = "Calm down";
                break;
            default:
                break;
        }

        return a;
    }
}
