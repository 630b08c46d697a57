/*
 * Public Google Mobile Ads types: a gender enum, a purchase-resolution enum, a native ad type with
 * one member, and the interface through which a custom in-app purchase reports its outcome for its
 * product id.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    public enum NativeAdType
    {
        CustomTemplate = 0
    }

    public enum PurchaseResolutionType
    {
        Failure = 0,
        Success = 1,
        Cancelled = 2,
        InvalidProduct = 3
    }
}
