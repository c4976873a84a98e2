// Stand-in for the app store's billing service: it takes no money and always answers unpaid, a
// frame later. Only a test's own call (payNext, internal to the tests) can make one purchase pay.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        internal static bool payNext;

        public static void Purchase(string productId, Action<string, bool> onResult)
        {
            bool paid = payNext;
            payNext = false;
            Debug.Log("[store] " + productId + (paid ? ": paid" : ": not paid"));
            Engine.Later(1, () => onResult(productId, paid));
        }
    }
}
