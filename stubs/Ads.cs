// Stand-in for the ad services (banner, interstitial, rewarded video), which can't run here: each call prints the ad it would show.
using UnityEngine;

public class AdsController
{
	public static AdsController instance = new AdsController ();

	public void ShowBannerTR ()
	{
		Debug.Log ("Ad: banner, top right");
	}

	public void ShowIntertestial ()
	{
		Debug.Log ("Ad: interstitial");
	}
}

public class AdmobScript
{
	public static AdmobScript instance = new AdmobScript ();

	public void HideBannerView ()
	{
		Debug.Log ("Ad: banner hidden");
	}

	public void ShowVideo ()
	{
		Debug.Log ("Ad: AdMob rewarded video");
	}
}

public class UnityAdsHelper
{
	public static UnityAdsHelper instance = new UnityAdsHelper ();

	public void ShowRewardedAd ()
	{
		Debug.Log ("Ad: Unity rewarded video");
	}
}
