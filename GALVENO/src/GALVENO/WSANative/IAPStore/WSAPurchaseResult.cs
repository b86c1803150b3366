/*
 * Settable outcome of a purchase: its status, the transaction Guid, the receipt as XML text and
 * the offer id.
 */
namespace GALVENO.WSANative.IAPStore
{
    using System;

    public class WSAPurchaseResult
    {
        public WSAPurchaseResultStatus Status { get; set; }

        public Guid TransactionId { get; set; }

        public string ReceiptXml { get; set; }

        public string OfferId { get; set; }
    }
}
