/*
 * Enumerations for ad position, user gender, native ad type and purchase resolution, plus the
 * interface a custom in-app purchase exposes: its product id and a way to record how the purchase
 * ended.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }

    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    public enum NativeAdType
    {
        CustomTemplate,
    }

    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    }
}
