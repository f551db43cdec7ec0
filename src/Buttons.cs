/*
 * UI button handlers that start a run, reload scenes, open the leaderboard and toggle sound; on
 * the first Start of an app run they also set up Google Play Games and sign in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Buttons : MonoBehaviour {

    public GameObject StartPanel;
    /// <summary>
    /// Static, so the flag survives scene reloads and sign-in runs once per app session rather than
    /// on every scene load.
    /// </summary>
    static bool GoogleSign = false;
    void Start()
    {
        if (!GoogleSign)
        {
            PlayGamesPlatform.Activate();
            SingIn();
            GoogleSign = true;
        }

    }

    public void StartGame()
    {
        StartPanel.SetActive(false);
        Global.GamePlay();
        Global.RefreshScore();
    }
    public void Fail()
    {
        Global.RefreshScore();
        Application.LoadLevel(0);
    }

    public void CharChoose()
    {
        Application.LoadLevel(1);
    }

    public void Liderboard()
    {
        
        // The leaderboard only opens when the user is signed in; otherwise the tap does nothing.
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        }
    }

    public void sound_on_off()
    {
        Sound.sound_ON_OFF();
    }

    void SingIn()
    {
        // Builds a config with saved games enabled and registers it before Activate makes Play
        // Games the Social.Active platform that Authenticate uses.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
        .Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.Activate();


        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                print("+");
            }
            else
            {
                print("-");
            }
        });
    }


}
