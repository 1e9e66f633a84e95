// Stand-in for the Appodeal ad SDK (an ad service; there is no ad network here). It keeps the
// listeners and, once initialized, tells them that the ad asked for could not be loaded.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        static bool initialized;
        static IBannerAdListener banner;
        static IInterstitialAdListener interstitial;
        static IVideoAdListener video;

        public static void initialize(string appKey) => initialized = true;
        public static void setBannerCallbacks(IBannerAdListener listener) => banner = listener;
        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitial = listener;
        public static void setVideoCallbacks(IVideoAdListener listener) => video = listener;

        // 1 asks for an interstitial, 4 for a banner.
        public static bool show(int adTypes)
        {
            if (!initialized) return false;
            if (adTypes == 1) interstitial?.onInterstitialFailedToLoad();
            if (adTypes == 4) banner?.onBannerFailedToLoad();
            return false;
        }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }

    public interface IVideoAdListener
    {
        void onVideoLoaded();
        void onVideoFailedToLoad();
        void onVideoShown();
        void onVideoClosed();
        void onVideoClicked();
        void onVideoFinished();
    }
}
