// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is always ready and always watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause; // the game pauses while the ad shows; here the ad ends at once
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isReady() { return true; }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
