/*
 * Signs the player in to Google Play Games when the scene starts and offers static helpers that
 * post scores to, or show, the casual, competitive and insane leaderboards. Activation makes Play
 * Games the active Social platform, so Social.localUser and Social.ReportScore go to it.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayGamesController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AuthenticateUser();
    }

    void AuthenticateUser()
    {
        // The instance must be initialized before Activate, which then registers it as the active
        // platform.
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        PlayGamesPlatform.Activate();

        // Sign-in completes asynchronously, and its result is only logged, so a failure leaves the
        // game running without a signed-in user.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Logged in to Google Play Games Services");
            }
            else
            {
                Debug.LogError("Unable to sign in to google play services");
            }
        });
    }

    //post to casual leaderboard
    public static void PostToCasualLeaderboard(long newScore)
    {
        // Reporting is asynchronous as well, and the callback only logs; a failed score is not
        // retried or stored.
        Social.ReportScore(newScore, "CASUAL_LEADERBOARD_ID", (bool success) =>
        {
            if (success)
            {
                Debug.Log("Posted new score to leaderboard");
            }
            else
            {
                Debug.LogError("Unable to post new score to leaderboard");
            }
        });
    }

    //post to competitive leaderboard
    public static void PostToCompetitiveLeaderboard(long newScore)
    {
        Social.ReportScore(newScore, "COMPETITIVE_LEADERBOARD_ID", (bool success) =>
        {
            if (success)
            {
                Debug.Log("Posted new score to leaderboard");
            }
            else
            {
                Debug.LogError("Unable to post new score to leaderboard");
            }
        });
    }

    //post to insane leaderboard
    public static void PostToInsaneLeaderboard(long newScore)
    {
        Social.ReportScore(newScore, "INSANE_LEADERBOARD_ID", (bool success) =>
        {
            if (success)
            {
                Debug.Log("Posted new score to leaderboard");
            }
            else
            {
                Debug.LogError("Unable to post new score to leaderboard");
            }
        });
    }

    public static void ShowCasualLeaderboardUI()
    {
        // Calls PlayGamesPlatform.Instance directly instead of going through Social, opening the
        // given leaderboard's native view.
        PlayGamesPlatform.Instance.ShowLeaderboardUI("CASUAL_LEADERBOARD_ID");
    }

    public static void ShowCompetitiveLeaderboardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("COMPETITIVE_LEADERBOARD_ID");
    }

    public static void ShowInsaneLeaderboardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("INSANE_LEADERBOARD_ID");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
