// Plain stand-in for the ad service (UnityEngine.Advertisements), not the service: Show plays no
// ad and reports a finished one to the caller.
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
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad " + placementId + " shown (stand-in)");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
