// Stand-in for Prime31's Google In-App Billing plug-in: the store never pays and answers every purchase as failed.
using System;
using UnityEngine;

namespace Prime31
{
    public class GoogleIAB
    {
        public static void purchaseProduct(string sku, string developerPayload)
        {
            Debug.Log("[GoogleIAB] purchaseProduct " + sku + " " + developerPayload);
            GoogleIABManager.purchaseFailed("unpaid", -1);
        }
    }

    public class GoogleIABManager
    {
        public static event Action<string, int> purchaseFailedEvent;

        internal static void purchaseFailed(string error, int response)
        {
            purchaseFailedEvent?.Invoke(error, response);
        }
    }
}
