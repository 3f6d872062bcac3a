/*
 * Opens a store developer page for the billing platform reported by Unibill, after sending an
 * analytics event with that platform's name.
 */
using UnityEngine;
using Unibill;
using Unibill.Impl;

public class MoreGamesButtonPlatform : MonoBehaviour {
	
	public string GooglePlayUrl = "https://play.google.com/store/apps/developer?id=Calnenia";
	public string AmazonUrl = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Calnenia&node=2350149011";
	public string iTunesUrl = "https://itunes.apple.com/us/artist/calnenia/id000000000";

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick ()
	{
		// Unity messages still reach disabled components, so this check makes a disabled button do
		// nothing.
		if (!enabled)
			return;
		
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ClickMoreGamesButtonPlatform", Unibiller.BillingPlatform.ToString(), Unibiller.BillingPlatform.ToString());
		
		switch (Unibiller.BillingPlatform) {
		case BillingPlatform.GooglePlay:
			UtilParking.OpenURL(GooglePlayUrl);
			break;
		case BillingPlatform.AmazonAppstore:
			UtilParking.OpenURL(AmazonUrl);
			break;
		case BillingPlatform.AppleAppStore:
			UtilParking.OpenURL(iTunesUrl);
			break;
		// Platforms without their own case use the iTunes address.
		default:
			UtilParking.OpenURL(iTunesUrl);
			break;
		}
	}
}
