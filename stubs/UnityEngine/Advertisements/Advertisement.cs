// Stand-in for the Unity Ads package (UnityEngine.Advertisements): an ad-service stand-in, not the vendor's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum PlacementState
    {
        Ready,
        NotAvailable,
        Disabled,
        Waiting,
        NoFill
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static PlacementState GetPlacementState(string placementId)
        {
            return PlacementState.Ready;
        }

        // The ad "plays" until the next frame, then the callback gets the result the host set.
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = EngineStandIn.AdsHost.NextResult;
            EngineStandIn.AdsHost.Shown.Add(placementId);
            if (options != null && options.resultCallback != null)
            {
                Action<ShowResult> callback = options.resultCallback;
                EngineStandIn.FrameRunner.Later(() => callback(result));
            }
        }
    }
}

namespace EngineStandIn
{
    using UnityEngine.Advertisements;

    // The host's part of the ad-service stand-in: NOT Unity's API.
    public static class AdsHost
    {
        public static ShowResult NextResult = ShowResult.Finished;
        public static readonly List<string> Shown = new List<string>();

        public static int ShownCount
        {
            get { return Shown.Count; }
        }

        public static void Reset()
        {
            NextResult = ShowResult.Finished;
            Shown.Clear();
        }
    }
}
