using UnityEngine;

/// <summary>
/// Saves the progress to disk and posts the best score to the leaderboard.
/// </summary>
public class PlayServicesManager : MonoBehaviour
{
    public WarningMessage message;

    public void SaveData()
    {
        PlayerPrefs.Save();
    }

    public void PostScoreToLeaderboard(int score)
    {
        Social.ReportScore(score, GPGSIds.leaderboard_leaderboard, success => Debug.Log("Score posted: " + success));
    }
}
