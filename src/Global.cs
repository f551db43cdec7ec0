/*
 * Static game state shared by the other scripts: the current stage, the score with a running best,
 * the bottle count and the player reference. Scores rise through PlatSpawn, which clones a
 * landed-on platform into two higher ones. GameFail writes the best score and bottles to
 * PlayerPrefs and reports the best to the leaderboard. InitializePlayerPrefs loads the stored
 * values; if it is not called first, GameFail saves whatever the statics hold over them.
 */
using UnityEngine;
using Random = UnityEngine.Random;

using System;
using UnityEngine.SocialPlatforms;


public class Global : MonoBehaviour
{
    static int Bottles;
    private static int Score;
    static int Highscore;
    public static bool Lig = false;
    public enum GameStage
    {
        Pause,
        Playing,
        Fail

    }

    /// <summary>
    /// Game holds the stage returned by gameStage(), and Play mirrors whether that stage is Playing
    /// for isPlaying().
    /// </summary>
    static GameStage Game;
    static bool Play = false;

    static GameObject player = null;

    public static void SetPlayer(GameObject obj)
    {
        player = obj;
    }

    public static GameObject GetPlayer()
    {
        return player;
    }






    public static void GamePlay()
    {
        Game = GameStage.Playing;
        Play = true;
    }

    public static void GameStart()
    {
        Game = GameStage.Pause;
        Play = false;
    }

    public static void GameFail()
    {
        Game = GameStage.Fail;
        Play = false;
        SavePlayerPrefs();
        // Reports Highscore, the best value held in memory, not this run's score.
        AddScore(Highscore);
        Lig = false;
    }

    public static GameStage gameStage()
    {
        return Game;
    }

    public static bool isPlaying()
    {
        return Play;
    }




    /// <summary>
    /// Highscore follows the running maximum: with Highscore at 7, the eighth point makes both
    /// values 8.
    /// </summary>
    public static void PlusScore()
    {
        Score += 1;
        if (Score > Highscore) Highscore = Score;
    }

    public static void RefreshScore()
    {
        Score = 0;
    }

    public static int GetScore()
    {
        return Score;
    }

    public static int GetHighscore()
    {
        return Highscore;
    }


    public static void InitializePlayerPrefs()
    {
        // Missing keys are created as 0 so that the reads below get defined values.
        if (!PlayerPrefs.HasKey("Highscore")) { PlayerPrefs.SetInt("Highscore", 0); }
        if (!PlayerPrefs.HasKey("Bottles")) { PlayerPrefs.SetInt("Bottles", 0); }
        Highscore = PlayerPrefs.GetInt("Highscore");
        Bottles = PlayerPrefs.GetInt("Bottles");
    }

    static void SavePlayerPrefs()
    {
        PlayerPrefs.SetInt("Highscore", Highscore);
        PlayerPrefs.SetInt("Bottles", Bottles);
        PlayerPrefs.Save();
    }

    public static void AddScore(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Add");
                }
                else
                {
                    Debug.Log("Adding was failed");
                }
            });
        }
    }

   


    public static void PlusBottles()
    {
        Bottles++;
    }

    public static void Plus10Bottles()
    {
        Bottles += 10;
    }

    public static int GetBottles()
    {
        return Bottles;
    }

    /// <summary>
    /// There is no lower bound here, so a cost above the count leaves Bottles negative.
    /// </summary>
    public static void MinBottles(int cost)
    {
        Bottles -= cost;
    }

    /// <summary>
    /// Spawns two clones of the platform one step higher, one on each side; the minimum horizontal
    /// gap shrinks as Score grows.
    /// </summary>
    public static void PlatSpawn(GameObject platform)
    {

        float x = platform.transform.position.x;
        float y = platform.transform.position.y;
        GameObject newPlatform = null;



        // For Score 0 to 5 the x offset is 1.43 to 2.3, for 6 to 10 it is 1.19 to 2.3, and above
        // 10 it is 1.0 to 2.3. Each clone also rises 1.4 to 2.4 and sits at z 0.2. For example,
        // from (0,0) with Score 3, the left clone lands between x -2.3 and -1.43.
        if(Score <= 5)
        {
            newPlatform = (GameObject)Instantiate(platform, new Vector3(x - Random.Range(1.43f, 2.3f), y + Random.Range(1.4f, 2.4f), 0.2f), platform.transform.rotation);
            // The fixed name stops Instantiate's "(Clone)" suffix from piling up as clones are
            // cloned, and keeps clones from matching "Island".
            newPlatform.name = "Plat(Clone)";
            newPlatform = (GameObject)Instantiate(platform, new Vector3(x + Random.Range(1.43f, 2.3f), y + Random.Range(1.4f, 2.4f), 0.2f), platform.transform.rotation);
            newPlatform.name = "Plat(Clone)";

        }
        else if(Score <= 10 )
        {
            newPlatform = (GameObject)Instantiate(platform, new Vector3(x - Random.Range(1.19f, 2.3f), y + Random.Range(1.4f, 2.4f), 0.2f), platform.transform.rotation);
            newPlatform.name = "Plat(Clone)";
            newPlatform = (GameObject)Instantiate(platform, new Vector3(x + Random.Range(1.19f, 2.3f), y + Random.Range(1.4f, 2.4f), 0.2f), platform.transform.rotation);
            newPlatform.name = "Plat(Clone)";
        }
        else 
        {
            newPlatform = (GameObject)Instantiate(platform, new Vector3(x - Random.Range(1.0f, 2.3f), y + Random.Range(1.4f, 2.4f), 0.2f), platform.transform.rotation);
            newPlatform.name = "Plat(Clone)";
            newPlatform = (GameObject)Instantiate(platform, new Vector3(x + Random.Range(1.0f, 2.3f), y + Random.Range(1.4f, 2.4f), 0.2f), platform.transform.rotation);
            newPlatform.name = "Plat(Clone)";
        }
        // Landing on the platform named "Island" spawns new platforms without scoring.
        if (platform.name != "Island")
        {

            PlusScore();
        }
    }
}
