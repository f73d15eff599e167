/*
 * Runs one-time start-up: logs device and graphics details, keeps the screen awake, applies the
 * frame-rate cap, then creates the ad manager and, when their flags are set, analytics and the
 * game-service manager. SystemManager and OptionManager are created last, and the object then
 * destroys itself. The Use* flags and id strings are inspector fields; the ones read here choose
 * which services start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelbeLor.Library.Unity;

namespace PelbeLor.Library {
	public class Initializer : MonoBehaviour {
		public int TargetFrameRate = 60;
		
		public bool UseGoogleAdmob = false;
		public bool UseGoogleAnalytics = false;
		public bool UseGameService = false;
		public bool UseChartBoost = false;
		public bool UseNoAdPurchase = false;
		public bool UseUnityAds = false;
		public bool UseVungle = false;
		public bool UsePushNotification = false;

		public string UnityAdsAndroidId = string.Empty;
		public string UnityAdsIOSId = string.Empty;
		public string AdMobBannerAndroidId = string.Empty;
		public string AdMobBannerIOSId = string.Empty;
		public string AdMobInterstitalAndroidId = string.Empty;
		public string AdMobInterstitalIOSId = string.Empty;
		public string PushNotificationOneSignalAppId = string.Empty;
		public string PushNotificationAndroidKey = string.Empty;
		public string VungleAndroidId = string.Empty;
		public string VungleIosId = string.Empty;

		public List<DRABEROPlatformIdData> AchievementList = null;
		public List<DRABEROPlatformIdData> LeaderBoardList = null;

		public void Start() {
			Debug.Log ("deviceModel" + SystemInfo.deviceModel);
			Debug.Log ("deviceName" + SystemInfo.deviceName);
			Debug.Log ("deviceType" + SystemInfo.deviceType);
			Debug.Log ("graphicsDeviceID" + SystemInfo.graphicsDeviceID);
			Debug.Log ("graphicsDeviceVendorID" + SystemInfo.graphicsDeviceVendorID);
			Debug.Log ("graphicsDeviceName" + SystemInfo.graphicsDeviceName);
			Debug.Log ("graphicsDeviceVendor" + SystemInfo.graphicsDeviceVendor);
			Debug.Log ("graphicsDeviceVersion" + SystemInfo.graphicsDeviceVersion);
			
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			Debug.Log (Screen.dpi);
			
			Application.targetFrameRate = TargetFrameRate;
			
 			// Mono reads this variable so that its serializers use reflection rather than
 			// generated code; it is set before any manager is created.
 			Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
			
			initAd ();

			if (UseGoogleAnalytics) {
				GoogleAnalyticsV4.getInstance ().StartSession ();
			}
			// Numbered logs 1 to 7 mark progress through initAd and Start, so the console shows
			// how far start-up got.
			Debug.Log (6);

			if (UseGameService) {
				DRABEROGameServiceManager.Create ();
				DRABEROGameServiceManager.Instance.GameServiceInitialize (AchievementList, LeaderBoardList);
			}
			Debug.Log (7);

			// UIManager and UITitle read SystemManager.Instance and OptionManager.Instance, so
			// both are created here.
			SystemManager.Create();
			OptionManager.Create();

			// Only the initializer's own GameObject is destroyed; the managers are reached later
			// through their static Instance.
			Destroy (this.gameObject);
		}
		
		void initAd() {
			Debug.Log (1);
			DRABEROAdManager.Create ();
			Debug.Log (2);
			var adManager = DRABEROAdManager.Instance;
			// InitValue runs before any network-specific init.
			adManager.InitValue ();
			Debug.Log (3);
			if (UseGoogleAdmob) {
				// Only Android and iPhone pick ids; on any other platform, such as the editor,
				// AdMob stays uninitialised even when the flag is set.
				switch (Application.platform) {
				case RuntimePlatform.Android:
					adManager.InitAdMob (AdMobBannerAndroidId, AdMobInterstitalAndroidId);
					break;
				case RuntimePlatform.IPhonePlayer:
					adManager.InitAdMob (AdMobBannerIOSId, AdMobInterstitalIOSId);
					break;
				}
			}
			Debug.Log (4);
			if (UseChartBoost && Application.platform == RuntimePlatform.Android) {
				adManager.InitChartBoost (); 
			}
			Debug.Log (5);
		}
	}
}
