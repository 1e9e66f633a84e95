/*
 * Callbacks an implementer receives when a banner loads, fails, shows or is clicked.
 */
namespace AppodealAds.Unity.Common 
{
    public interface IBannerAdListener 
    {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }
}
