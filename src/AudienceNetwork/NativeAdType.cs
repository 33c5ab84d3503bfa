/*
 * Internal choice between a full native ad and a native banner ad.
 */
namespace AudienceNetwork
{
  enum NativeAdType
  {
    NativeAd = 0,

    NativeBannerAd = 1,
  }
}
