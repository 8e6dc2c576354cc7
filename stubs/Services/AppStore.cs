// Stand-in for the app store's billing that PayManager buys through. Every purchase answers unpaid,
// unless a test's own call has said that the next purchase of that product is paid.
using System;
using System.Collections.Generic;

namespace BillingService
{
    public static class AppStore
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        /// <summary>The products asked for, in order.</summary>
        public static readonly List<string> Requests = new List<string>();

        /// <summary>A test's own call: the next purchase of the product is paid.</summary>
        public static void SetPaid(string productId) { paid.Add(productId); }
        public static void Clear() { paid.Clear(); Requests.Clear(); }

        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            Requests.Add(productId);
            onResult(productId, paid.Remove(productId));
        }
    }
}
