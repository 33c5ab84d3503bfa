/*
 * Native ad formats; the only one listed is custom templates.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
