using UnityEngine;

/// <summary>
/// Plays the game's effects through the AudioSource on this object. The switch is static, so it
/// survives scene reloads.
/// </summary>
public class Sound : MonoBehaviour {

    public AudioClip jump;
    public AudioClip bottle;
    public AudioClip safeTap;
    public AudioClip safeOpen;
    static Sound sound;
    static bool on = true;

    void Awake () {
        sound = this;
    }

    public static void sound_ON_OFF()
    {
        on = !on;
    }

    public static void playJump()
    {
        play(sound.jump);
    }

    public static void playBottle()
    {
        play(sound.bottle);
    }

    public static void playSafeTap()
    {
        play(sound.safeTap);
    }

    public static void playSafeOpen()
    {
        play(sound.safeOpen);
    }

    static void play(AudioClip clip)
    {
        if (on)
        {
            sound.GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
