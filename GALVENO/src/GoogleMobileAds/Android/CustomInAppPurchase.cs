/*
 * Wraps a Java purchase object for the Android side of the ads plugin, forwarding the product ID
 * query and the resolution report through JNI calls.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Android
{
    internal class CustomInAppPurchase : ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId
        {
            get
            {
                return this.purchase.Call<string>("getProductId");
            }
        }

        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The enum is passed as its integer value.
            this.purchase.Call("recordResolution", new object[] {(int)resolution});
        }
    }
}
