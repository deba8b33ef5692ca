// Stand-in for the Unity Ads service, written for this game from what its scripts call; not Unity's code.
// No ads are fetched: a video is always ready and is watched to its end.
using System;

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
        public static void Show() => Console.WriteLine("ad: video");

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("ad: " + placementId);
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
