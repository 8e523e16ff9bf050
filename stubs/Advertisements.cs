// A plain stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service that is
// not rebuilt: every reward video completes at once and a banner always shows.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary> Plays nothing; the video counts as watched to the end. </summary>
        public static void Show(string i_PlacementId, ShowOptions i_Options)
        {
            Console.WriteLine("ad: " + i_PlacementId);
            i_Options.resultCallback?.Invoke(ShowResult.Finished);
        }

        public static class Banner
        {
            public static bool isShown { get; private set; }

            public static void Show(string i_PlacementId) => isShown = true;
        }
    }
}
