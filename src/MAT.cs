/*
 * Starts three SDKs on wake: Appodeal, initialized, wired to this object's banner, interstitial
 * and video callbacks, then shown; HeyZap, started and showing an interstitial; and MAT, measuring
 * a session. The static CallInterstitial and CallBanner rely on that Appodeal setup for later ads,
 * which MenuManager requests. Every callback only prints a console message.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class MAT : MonoBehaviour,IBannerAdListener, IInterstitialAdListener, IVideoAdListener
{
    // Use this for initialization
    private void Awake()
    {
        CallAppodeal();
        CallHeyZap();
        CallMAT();
    }

    private void Connection()
    {

    }

    private void CallAppodeal()
    {
        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.initialize(appKey);
        // Callbacks are registered before the first show below, so events from that show reach
        // this object's handlers.
        Appodeal.setBannerCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setVideoCallbacks(this);
        // Uses the same show code as CallBanner, so startup displays what CallBanner displays.
        Appodeal.show(4);   
    }

    /// <summary>
    /// Static so other classes can call it without a reference, but it depends on this object's
    /// Awake having initialized Appodeal.
    /// </summary>
    public static void CallInterstitial() {
        Appodeal.show(1);
    }

    public static void CallBanner(){
        Appodeal.show(4);
    }

    public void onBannerLoaded() { print("banner loaded"); }
    public void onBannerFailedToLoad() { print("banner failed"); }
    public void onBannerShown() { print("banner opened"); }
    public void onBannerClicked() { print("banner clicked"); }

    public void onInterstitialLoaded() { print("Interstitial loaded"); }
    public void onInterstitialFailedToLoad() { print("Interstitial failed"); }
    public void onInterstitialShown() { print("Interstitial opened"); }
    public void onInterstitialClosed() { print("Interstitial closed"); }
    public void onInterstitialClicked() { print("Interstitial clicked"); }

    public void onVideoLoaded() { print("Video loaded"); }
    public void onVideoFailedToLoad() { print("Video failed"); }
    public void onVideoShown() { print("Video opened"); }
    public void onVideoClosed() { print("Video closed"); }
    public void onVideoClicked() { print("Video clicked"); }
    public void onVideoFinished() { print("Video finished"); }

    private void CallHeyZap() 
    {
        // start comes before show; the "default" tag is the same one MapManager.Start shows.
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.show("default");
    }

    private void CallMAT() 
    {
        // Init must come before MeasureSession.
        MATSDK.MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
        MATSDK.MATBinding.MeasureSession();
    }
}
