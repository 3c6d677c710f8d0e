using UnityEngine;

/// <summary>
/// Reports the player level and the career high score to their boards and opens the boards.
/// </summary>
public class Leaderboard : MonoBehaviour
{
    public static Leaderboard instance;
    public string levelBoardId = "level";
    public string scoreBoardId = "score";

    void Awake()
    {
        instance = this;
    }

    public void ReportLevel(int level)
    {
        Social.ReportScore(level, levelBoardId, success => { });
    }

    public void ReportScore(int score)
    {
        Social.ReportScore(score, scoreBoardId, success => { });
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
