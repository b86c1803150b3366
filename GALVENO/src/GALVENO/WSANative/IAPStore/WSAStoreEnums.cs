/*
 * Enumerations of the results reported for fulfilling a store purchase and for the status of a
 * purchase attempt.
 */
namespace GALVENO.WSANative.IAPStore
{
    public enum WSAFulfillmentResult
    {
        NothingToFulfill,
        PurchasePending,
        PurchaseReverted,
        ServerError,
        Succeeded,
    }

    public enum WSAPurchaseResultStatus
    {
        AlreadyPurchased,
        NotFulfilled,
        NotPurchased,
        Succeeded,
    }
}
