// Stand-in for the Heyzap ad SDK (an ad service; there is no ad network here): it says what it
// was asked.
using System;

public class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    public static void start(string publisherId, int options) => Console.WriteLine("Heyzap: start for " + publisherId);
}

public class HZInterstitialAd
{
    public static void show(string tag) => Console.WriteLine("Heyzap: no interstitial to show for " + tag);
}
