// Stand-in for Unity Ads: no ad is shown; Show prints its line and reports the result that a test
// may set beforehand (Finished otherwise). As with the service, only a game ID (the digits that
// the ads dashboard gives) initializes it, and no ad is ready before that.
using System;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static ShowResult nextResult = ShowResult.Finished;

        public static void Initialize(string gameId)
        {
            if (!string.IsNullOrEmpty(gameId) && gameId.All(char.IsDigit))
            {
                initialized = true;
            }
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            Engine.Print("ad " + placementId + " " + result);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }
    }
}
