/*
 * Shows a bottom AdMob banner at startup unless the GameManager's gameController reports ads
 * removed, hides it when hideAds is called after removal, and destroys it along with this object.
 * Start must run before hideAds, because hideAds reads the controller reference that Start looks
 * up.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class jumpAdmobAds : MonoBehaviour
{
    private BannerView bannerView;
    private gameController gameController;
    // Start is called before the first frame update
    void Start()
    {
        gameController = GameObject.Find("GameManager").GetComponent<gameController>();
        if (!gameController.isRemovedAds)
        {
            showAdmobBanner();
        }
    }
    private void showAdmobBanner()
    {
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";

        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder()
             .AddTestDevice("SIMULATOR") // Simulator.
             .AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
             .Build();
        this.bannerView.LoadAd(request);


    }
    public void hideAds()
    {
        // Both checks are needed, because bannerView stays null when Start skipped the banner
        // since ads were already removed.
        if (gameController.isRemovedAds&&bannerView!=null)
        {
            bannerView.Hide();
        }

    }
    void OnDestroy()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
