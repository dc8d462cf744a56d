// Stand-in for Google Mobile Ads (GoogleMobileAds.Api); not its code. No ad is fetched: the banner
// only records that it was loaded, until it is destroyed, and that it was hidden.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public bool loaded, hidden;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public void Hide() => hidden = true;
        public void Destroy() => loaded = false;
        public override string ToString() => "banner loaded: " + loaded + ", hidden: " + hidden;
    }
}
