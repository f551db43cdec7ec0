/*
 * While playing, shows a random taunt in text and plays the Move animation, first after 5 to 15
 * seconds and then every 15 to 30 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Hesus : MonoBehaviour {

    public Text text;
    Animator anim;

    float timer;
    float delay;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        timer = 0;
        delay = UnityEngine.Random.Range(5f, 15f);
    }

    // Update is called once per frame
    void Update () {
        // The timer only advances in the Playing stage, so pausing or failing stops the countdown.
        if(Global.gameStage() == Global.GameStage.Playing)
        {
            timer += Time.deltaTime;
            if(timer > delay)
            {
                text.text = RandText();
                anim.Play("Move");
                // Every wait after the first is longer than the first one.
                delay = UnityEngine.Random.Range(15f, 30f);
                timer = 0;
            }
        }
	}
    string RandText()
    {
        string phrase = "Cmon dude";
        // Integer Range excludes 6, so one of the six cases always replaces the initial phrase.
        switch (UnityEngine.Random.Range(0, 6))
        {
            case 0:

                phrase = "Give up!";
                break;
            case 1:

                phrase = "Back down!";
                break;
            case 2:

                phrase = "Come down!";
                break;
            case 3:

                phrase = "You drown!";
                break;
            case 4:

                phrase = "It's your fault!";
                break;
            case 5:

                phrase = "Calm down";
                break;
            default:
                break;
        }

        return phrase;
    }
}
