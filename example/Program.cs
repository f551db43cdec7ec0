// The start: plays the engine's part for scene 0 (frames at 30 a second, touches, tilt, where the
// physics would put the player) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// BuildLevel has to be set before LoadLevel, which clears the scene and then calls it with the
// level number.
Host.BuildLevel = Scene0.Load;
Application.LoadLevel(0);
// The first frame runs Start on every script of the new scene.
Frame();
Show("loaded");
Player player = GameObject.Find("Player").GetComponent<Player>();
Rigidbody2D body = player.GetComponent<Rigidbody2D>();
Buttons buttons = GameObject.Find("scripts").GetComponent<Buttons>();
buttons.StartGame();
Frame();
Show("start pressed, on the island");

Frame(TouchPhase.Began);
for (int i = 0; i < 10; i++) Frame(TouchPhase.Stationary);
Show("touch held");
// Two touches, each with the default phase Began, the enum's first value.
Input.touches = new Touch[2];
player.Jump();
Console.WriteLine("jump with two touches: speed up " + body.velocity.y);
Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
player.Jump();
Console.WriteLine("jump on release: speed up " + body.velocity.y);
Frame(TouchPhase.Ended);

// This stands in for the physics: the player is stopped and lifted 1 unit, from y 0.6 to 1.6, so
// it is clear of the island.
body.velocity = new Vector2(0, 0);
player.transform.position = player.transform.position + new Vector3(0, 1, 0);
Input.acceleration = new Vector3(0.5f, 0, 0);
Frame();
Input.acceleration = Vector3.zero;
player.Jump();
Console.WriteLine("in the air, tilted right: speed up " + body.velocity.y + ", sideways " + body.velocity.x + ", turned " + (player.transform.localScale.x < 0));

// Plat(Clone) exists only once the game has instantiated a platform. The player is set 0.6 above
// that platform's Top, as it stood 0.6 above the island's Top at the start.
Transform next = GameObject.Find("Plat(Clone)").transform.Find("Top");
player.transform.position = next.position + new Vector3(0, 0.6f, 0);
body.velocity = new Vector2(0, 0);
Frame();
Show("landed on a new platform");

// Moving the Beer object's parent puts the whole container, and the bottle inside it, on the
// player's ground check.
GameObject.Find("Beer").transform.parent.position = player.GroundCheck.position;
Frame();
Show("in the bottle's container");

GameObject.Find("Safe").transform.parent.position = player.GroundCheck.position;
Frame();
Console.WriteLine("in the safe's container: safe panel shown " + Scene0.SafePanel.activeSelf);
for (int i = 0; i < 20; i++) Scene0.SafePanel.GetComponent<Safe>().SafeTap();
Frame();
Show("safe tapped 20 times, panel shown " + Scene0.SafePanel.activeSelf);

Frame(TouchPhase.Began);
// The loop stops as soon as the stage leaves Playing, and after at most 300 frames, which is 10
// seconds at 30 frames a second.
for (int i = 0; i < 300 && Global.gameStage() == Global.GameStage.Playing; i++) Frame(TouchPhase.Stationary);
Show("touch held too long, launched up at " + body.velocity.y);
Console.WriteLine("saved: Highscore " + PlayerPrefs.GetInt("Highscore") + ", Bottles " + PlayerPrefs.GetInt("Bottles"));
buttons.Liderboard();

buttons.Fail();
Frame();
Show("fail button pressed, scene 0 again");

void Frame(params TouchPhase[] touches)
{
    // The touches are rebuilt each frame from the phases given, so a call with no argument means
    // no finger is down.
    Input.touches = touches.Select(phase => new Touch { phase = phase }).ToArray();
    Host.Frame(1 / 30f);
}

void Show(string what)
{
    Console.WriteLine(what + ": stage " + Global.gameStage() + ", score " + Shown("Score") + ", best " + Shown("HighScoreText")
        + ", bottles " + Shown("BottlesText") + ", charge " + GameObject.Find("Slider").GetComponent<Slider>().value);
}

string Shown(string name)
{
    // Find gives null when no active object has this name, and then the GetComponent call throws.
    return GameObject.Find(name).GetComponent<Text>().text;
}
