// Stand-in for the ad SDK's request and event classes (not the SDK), which IAdLoaderClient names;
// no code of the game loads an ad, so they are empty.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : System.EventArgs
    {
    }

    public class CustomNativeEventArgs : System.EventArgs
    {
    }
}
