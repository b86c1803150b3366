/*
 * Identifies a consumable purchase by offer, product and transaction Guid.
 */
namespace GALVENO.WSANative.IAPStore
{
    using System;

    public class WSAUnfulfilledConsumable
    {
        public string OfferId { get; set; }
        public string ProductId { get; set; }
        public Guid TransactionId { get; set; }
    }
}
