/*
 * Keeps one persistent instance that sets up the Google Play Games platform, signs the local user
 * in, posts scores and opens the leaderboard screen through Unity's Social API. Each online call
 * is skipped when the device reports no network reachability. The sign-in result is cached in a
 * flag that only the leaderboard screen consults.
 */
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class LeaderBoardHandler : MonoBehaviour
{
    
    /// <summary>
    /// Points at the first instance to run Awake. Later copies destroy themselves, so callers reach
    /// the handler through this field.
    /// </summary>
    public static LeaderBoardHandler leaderBoardHandler;
    /// <summary>
    /// Set only by a successful Authenticate callback and never cleared afterwards.
    /// </summary>
    private bool isSignedIn = false;

    [Header("Place this Prefab in your Main Menu Scene")]
    [Header("Enter leaderboard Name, ID and Description in this List")]
    public List<LeaderboardIds> leaderboard = new List<LeaderboardIds>();

    void Awake()
    {
        if (leaderBoardHandler == null)
        {
            leaderBoardHandler = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        // The platform is initialised and activated before sign-in, so the Social calls in this
        // class reach Play Games; SignIn therefore runs last.
        PlayGamesPlatform.InitializeInstance(config);

        PlayGamesPlatform.DebugLogEnabled = true;

        PlayGamesPlatform.Activate();

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            SignIn();
        }
    }
    public void SignIn()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The result arrives through the callback, so isSignedIn stays false until a success
            // is reported.
            Social.localUser.Authenticate((bool success) =>
            {                                               //Sign in for Users
                if (success)
                {
                    isSignedIn = success;
                    Debug.Log("Login Sucessfull");
                }
                else
                {
                    Debug.Log("Login Unsucessfull");
                }

            });
        }
    }

    public void addScoreToLeaderBoard(string leaderBoardId, int score)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Nothing checks isSignedIn here, and the outcome is only logged, so a failed upload
            // is not retried.
            Social.ReportScore(score, leaderBoardId, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Score Successfully uploaded");
                }
                else
                {
                    Debug.Log("Score did not uploaded");
                }
            });
        }
    }

    public void showLeaderBoardUI()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (isSignedIn)
            {
                Social.ShowLeaderboardUI();
            }
            else
            {
                // When not signed in, this call only starts sign-in; the leaderboard opens on a
                // later call after sign-in succeeds.
                SignIn();
            }
        }
    }


    /// <summary>
    /// Inspector entry that pairs a display name and a description with a leaderboard id string.
    /// </summary>
    [System.Serializable]
    public class LeaderboardIds
    {
        [Header("Leaderboard Id Name")]
        [SerializeField]
        [Tooltip("Name your Leaderboard Id here")]
        private string leaderboardIdName;


        [Header("Leaderboard Id")]
        [SerializeField]
        [Tooltip("Place your Leaderboard Id here. You will need to access this string to update leaderboard score.")]
        private string leaderboardId;

        [Header("Leaderboard Id Description")]
        [SerializeField]
        [Tooltip("Enter your Description Leaderboard Id here")]
        [TextArea]
        private string leaderboardIdDescription;
    }
}
