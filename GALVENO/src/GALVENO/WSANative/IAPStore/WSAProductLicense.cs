/*
 * Settable license state for a product: active, trial and consumable flags plus an expiration
 * time.
 */
namespace GALVENO.WSANative.IAPStore
{
    using System;

    public class WSAProductLicense
    {
        public bool IsActive { get; set; }
        public bool IsTrial { get; set; }
        public bool IsConsumable { get; set; }
        public DateTimeOffset ExpirationDate { get; set; }
    }
}
