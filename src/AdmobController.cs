/*
 * Survives scene loads and, when asked, creates a standard-size banner ad at the bottom of the
 * screen and loads it with a default request.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class AdmobController : MonoBehaviour
{
// Use this for initialization
void Awake ()
{
DontDestroyOnLoad(gameObject);
}

public void RequestBanner()
{
	// 広告ユニットID
	string adUnitId = "YOUR_AD_UNIT_ID";
		
	BannerView bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
	// 広告読込
	AdRequest request = new AdRequest.Builder().Build();
	bannerView.LoadAd(request);
}
}
