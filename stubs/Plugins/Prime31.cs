// Stand-in for Prime31's Google In-App Billing plug-in: the store never pays.
using UnityEngine;

namespace Prime31
{
    public class GoogleIAB
    {
        public static void purchaseProduct(string sku, string developerPayload)
        {
            Debug.Log("[GoogleIAB] purchaseProduct " + sku + " " + developerPayload + ": unpaid");
        }
    }
}
