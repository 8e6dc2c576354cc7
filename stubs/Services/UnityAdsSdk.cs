// Stand-in for the Unity Ads SDK that the UnityAd provider plays through. No ad network is reached:
// an ad is ready only when a test's own call says so, and showing it reports the result given.
using System;
using System.Collections.Generic;

namespace AdService
{
    public enum AdResult { Finished, Skipped, Failed }

    public static class UnityAdsSdk
    {
        static readonly Dictionary<string, AdResult> ready = new Dictionary<string, AdResult>();
        /// <summary>The placements shown, in order.</summary>
        public static readonly List<string> Shown = new List<string>();

        /// <summary>A test's own call: one ad of the placement is ready and ends with the result.</summary>
        public static void MakeReady(string placement, AdResult result) { ready[placement] = result; }
        public static void Clear() { ready.Clear(); Shown.Clear(); }

        public static bool IsReady(string placement) { return ready.ContainsKey(placement); }
        public static void Show(string placement, Action<AdResult> onResult)
        {
            if (!ready.TryGetValue(placement, out AdResult result)) { onResult(AdResult.Failed); return; }
            ready.Remove(placement);
            Shown.Add(placement);
            onResult(result);
        }
    }
}
