// Stand-in for the Google Mobile Ads Unity plugin: the custom native template ad named by
// CustomNativeEventArgs.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
