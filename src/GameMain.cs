/*
 * Startup script. It fits the camera to the screen aspect, creates the manager singletons, and
 * shows a banner ad unless "stageunlock" was bought. It also shows a full-screen ad at launch,
 * picked by platform, and registers OnPause so an interstitial shows when the app comes back to
 * the foreground.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using PelbeLor;
using PelbeLor.Library;
using PelbeLor.Library.Unity;

public class GameMain : MonoBehaviour {

	void Awake()
	{
		// The divisor is the screen's width/height ratio over 0.5633803. A screen with exactly
		// that ratio keeps its size, while a wider screen gets a smaller orthographic size. For
		// example, 1080×1920 gives 0.5625 / 0.5633803 ≈ 0.998, so the size grows slightly.
		Camera.main.orthographicSize = Camera.main.orthographicSize / (Screen.width / (Screen.height * 0.5633803f));
		
		UserManager.Create();
		UIManager.Create();
		GameManager.Create();
		SoundManager.Create();

		if(!DRABEROPurchaseManager.Instance.IsPurchased("stageunlock"))
		{
			Debug.Log("show admob");
			DRABEROAdManager.Instance.ShowAdMobBanner(AdPosition.Bottom);
		}

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(OpenClikManager.instance.IsAdReady)
			{
				OpenClikManager.instance.Show(OpenClikManager.AdType.FullScreen);
			}
			else
			{
				// On iOS, when the ad is not ready yet, this registers a callback, with a 5.0f
				// argument, that shows the full-screen ad later.
				OpenClikManager.instance.CallWhenAdIsReady(delegate(bool b) {OpenClikManager.instance.Show(OpenClikManager.AdType.FullScreen);}, 5.0f);
			}
		}

		if (Application.platform == RuntimePlatform.Android)
		{
			DRABEROAdManager.Instance.ShowChartBoostInterstiscial();
		}

		SystemManager.Instance.SetOnApplicationPauseCallback(OnPause);
	}

	public void OnPause(bool isPause)
	{
		// Runs only on resume (isPause false) and not while a purchase is in progress, since a
		// purchase may send the app to the background.
		if(!isPause && !DRABEROPurchaseManager.Instance.IsOnPurchase)
		{
			DRABEROAdManager.Instance.ShowAdMobInterstisial(true);
		}
	}
}
