/*
 * Publishes the one shared instance from Awake and keeps it across scene loads. Copies the four
 * CloudVariables entries to and from PlayerPrefs under keys CloudVariable0 to CloudVariable3, and
 * passes scores and the leaderboard screen on to Unity's Social API.
 */
using UnityEngine;

/// <summary>
/// Keeps the saved progress and talks to the leaderboard; one instance lives across every scene.
/// </summary>
public class PlayGamesScript : MonoBehaviour
{
    public static PlayGamesScript Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadData()
    {
        for (int i = 0; i < CloudVariables.Variables.Length; i++)
        {
            // A key that was never saved reads as 0.
            CloudVariables.Variables[i] = PlayerPrefs.GetInt("CloudVariable" + i, 0);
        }
    }

    public void SaveData()
    {
        for (int i = 0; i < CloudVariables.Variables.Length; i++)
        {
            PlayerPrefs.SetInt("CloudVariable" + i, CloudVariables.Variables[i]);
        }
    }

    public static void addScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
