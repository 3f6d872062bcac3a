/*
 * Shows a Unity Ads video when one is ready and disables UI touch input while it plays. The result
 * callback runs the matching optional action for finished, skipped or failed, then turns touch
 * input back on and restarts the music. If no ad is ready, ShowAds does nothing and no callback
 * runs.
 */
using System;
using UnityEngine;

using UnityEngine.Advertisements;

public class UnityAdsManager : CustomUnitySingletonPersistent<UnityAdsManager>
{
	public bool isTest;
	public string iOSAppId;
	public string GooglePlayAppId;
	public string AmazonAppId;

	// Use this for initialization
	private void Start ()
    {
		Debug.Log("UNITY ADS CUSTOM: start");
	}

	public bool isReady
	{
		get
		{
			return Advertisement.isReady();
		}
	}
	public void ShowAds(Action onFinished = null, Action onSkipped = null, Action onFailed = null)
	{
		if(Advertisement.isReady())
		{
            CustomUnitySingleton<UserInterface>.Instance.setTouchInput(false);
			var options = new ShowOptions { pause = true, resultCallback = result => {
				Debug.Log("Unity Ads : " + result.ToString());
				switch (result)
				{
				case ShowResult.Finished:
					{
						if (onFinished != null)
							onFinished ();
					}
					break;
				case ShowResult.Skipped:
					if (onSkipped != null)
						onSkipped ();
					break;
				case ShowResult.Failed:
					if (onFailed != null)
						onFailed ();
					break;
				default:
					// An unlisted result throws here, before touch input is turned back on.
					throw new ArgumentOutOfRangeException("result");

				}
                CustomUnitySingleton<UserInterface>.Instance.setTouchInput(true);
				CustomUnitySingletonPersistent<SoundManager>.Instance.restartMusic();
			
            } };

            Advertisement.Show(null, options);
		}
	}

}
