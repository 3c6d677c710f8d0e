// Stand-in for the game engine: online services (ads, leaderboards, analytics). Each prints what it is asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // The ad always plays to the end.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("[Ad] " + placementId + " shown: Finished");
            // The callback runs before Show returns, while in Unity Ads the result arrives only
            // after the ad closes.
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal static readonly Dictionary<string, long> best = new Dictionary<string, long>();

        // Keeps the best score of each board.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long old;
            if (!best.TryGetValue(board, out old) || score > old)
                best[board] = score;
            Console.WriteLine("[Social] report " + board + " " + score);
            if (callback != null)
                callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] leaderboards:" + string.Concat(best.Select(b => " " + b.Key + "=" + b.Value)));
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        public static void Custom(string customEventName)
        {
            Console.WriteLine("[Analytics] " + customEventName);
        }
    }
}
