// Stand-in for the ad SDK (not served by NuGet here): the banner is a plain view, and the interstitial
// prints a line where the phone would show an ad.
using System;
using App1;
using Xamarin.Forms;

[assembly: Dependency(typeof(Ads.AdInterstitial))]

namespace Ads
{
    public class AdBanner : View { }

    public class AdInterstitial : IAdInterstitial
    {
        public void ShowAd() => Console.WriteLine("(an interstitial ad is shown)");

        public void LoadAds() { }

        public void closeApplication() => Environment.Exit(0);
    }
}
