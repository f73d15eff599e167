/*
 * Central ad switchboard, a singleton that wraps AdMob banners and interstitials plus Chartboost
 * interstitials, more-apps and rewarded video. Each Init method turns a network on, and the IsUse
 * properties combine that with a no-ad flag and, for AdMob, a "stageunlock" purchase check from
 * DRABEROPurchaseManager. AdMob views are created lazily on first load, and their event handlers
 * keep the loaded flags current and reload interstitials after a close or failure. Interstitial
 * display is throttled by a request counter, a minimum gap in minutes persisted in PlayerPrefs,
 * and a random roll.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.EventSystems;

using PelbeLor.Library.Unity;

namespace PelbeLor.Library
{
	public class DRABEROAdManager 
	: TMonoSingleton<DRABEROAdManager>
	{
		/// <summary>
		/// Bit flags, so several networks can be combined in one value; All sets every bit of an
		/// int.
		/// </summary>
		[System.Flags]
			public enum AdsTurn
		{
			None = 0
			, AdColony = (1<<0)
			, UnityAds = (1<<1)
			, Vungle = (1<<2)
			, All = int.MaxValue
		}
		public bool IsUseAdMob
		{
			// True only after InitAdMob, with no-ad mode off and "stageunlock" not purchased; the
			// purchase is checked on every read, so buying it turns AdMob off even without
			// ActivateNoAds.
			get{ Debug.Log("isuseadmob = "+(m_isUseAdMob && false==m_isNoAdModeActivate && false==TMonoSingleton<DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock"))) ;  return m_isUseAdMob && false==m_isNoAdModeActivate && false == TMonoSingleton<DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock"); }
		}
		public bool IsUseChartBoost
		{
			get{ return m_isUseChartBoost&& false==m_isNoAdModeActivate; }
		}
		public bool IsInitRateUs
		{
			get{ return m_isInitRateUs;}
		}
		public bool IsUseUnityAds
		{
			get{ return m_isInitUseUnityAds&&false==m_isNoAdModeActivate; }
		}
		
		//ads
		bool m_isUseAdMob = false;
		bool m_isUseChartBoost = false;
		bool m_isNoAdModeActivate;
		string m_rateUsAppId = string.Empty;
		bool m_isInitRateUs = false;
		
		//AdmobInterstiscial
		const string m_lastAdMobInterstisialTimeKey = "LastAdmobInterstisialTimeAd";
		/// <summary>
		/// Minimum minutes between non-forced interstitials; the elapsed gap must be strictly
		/// greater. The default of 0 lets any positive gap pass.
		/// </summary>
		public int AdMobInterstiscialMinute;
		/// <summary>
		/// Number of ShowAdMobInterstisial calls since the last reset that a non-forced show needs
		/// before it may display.
		/// </summary>
		public	int AdMobInterstiscialDelayCount = 3; 
		
		private int m_adMobInterstiscialRequestCount = 0;
		private System.DateTime m_lastAdMobInterstisialTime;
		private bool m_isInterstitalLoaded = false;
		
		//Vungle
		private int m_loadInterstitialFailedCount = 0;
		
		private System.DateTime m_laseVungleViewTime;
		const string m_kVungleInitViewTime = "VungleInitViewTime";
		const int m_kVungleLimitCount = 3;
		/// <summary>
		/// Chance in percent that a non-forced interstitial passing every other check is shown: the
		/// roll over 0..100 must not exceed it, so 50 gives about half.
		/// </summary>
		private float m_kAdmobIntersticialProb = 50f;
		
		private int m_vungleViewCount;
		
		//unityAds
		bool m_isInitUseUnityAds = false;
		
		//admobads
		BannerView m_admobBannerView;
		InterstitialAd m_adMobInterstitial;
		bool m_isBannerLoaded = false;
		bool m_isInterstitialLoaded = false;
		string m_adMobBannerId;
		string m_adMobInterstitialId;
		
		/// <summary>
		/// Restores the last interstitial time from a Unix timestamp in PlayerPrefs. On first run
		/// it seeds a time AdMobInterstiscialMinute minutes in the past, so the time gate is
		/// already open, and saves it.
		/// </summary>
		public override void Initialize()
		{
			if (PlayerPrefs.HasKey(m_lastAdMobInterstisialTimeKey) == true)
			{
				
				m_lastAdMobInterstisialTime = Utility.ConvertFromUnixTimestamp(PlayerPrefs.GetInt(m_lastAdMobInterstisialTimeKey));
			}
			else
			{
				m_lastAdMobInterstisialTime = System.DateTime.UtcNow.AddMinutes(-AdMobInterstiscialMinute);
				PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));
			}
		}
		
		public void CheckNoAds()
		{
			if(TMonoSingleton<DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock")==true)
			{
				
				ActivateNoAds();
				
			}
		}
		
		public void ActivateNoAds()
		{
			Debug.Log("activate no ad");
			// This flag gates every IsUse property and IsNoTouchAdsEnable.
			m_isNoAdModeActivate = true;
			HideAdMobBanner();
			
		}
		
		/// <summary>
		/// Stores the unit ids and starts loading only the formats whose id was given; an empty id
		/// skips that format, so the defaults load nothing.
		/// </summary>
		public void InitAdMob(string bannerId="",string interstitialId="")
		{
			m_isUseAdMob = true;
			m_adMobBannerId = bannerId;
			m_adMobInterstitialId = interstitialId;
			// Create a 320x50 banner at the bottom of the screen.
			if(string.Empty != m_adMobBannerId)
			{
				LoadAdMobBanner();
			}
			if(string.Empty != m_adMobInterstitialId)
			{
				LoadAdMobInterstitial();
			}
		}
		/// <summary>
		/// The banner view is created and its events hooked only once, so adPos matters only on the
		/// first call; every call issues a fresh ad request.
		/// </summary>
		public void LoadAdMobBanner(AdPosition adPos=AdPosition.Bottom)
		{
			
			if(m_admobBannerView == null)
			{
				m_admobBannerView = new BannerView(m_adMobBannerId , AdSize.Banner,adPos);
				// Register for ad events.
				m_admobBannerView.OnAdLoaded += OnAdBannerLoaded;
				m_admobBannerView.OnAdFailedToLoad += OnAdBannerFailedToLoad;
				m_admobBannerView.OnAdClosed += OnAdMobBannerClosed;
				Debug.Log("admob banner load");
			}
			AdRequest request = new AdRequest.Builder()
				.Build();
			m_admobBannerView.LoadAd(request);
		}
		public void OnAdBannerLoaded(object sender, System.EventArgs args)
		{
			bool bNoAd = true;
			m_isBannerLoaded = true;
			Debug.Log(bNoAd == TMonoSingleton<DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock"));
			// A banner that finishes loading after the no-ad purchase is hidden at once.
			if(TMonoSingleton<DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock")==true)
				m_admobBannerView.Hide();
			
			MonoBehaviour.print("OnAdBannerLoaded event received.");
		}
		
		public void OnAdBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			m_isBannerLoaded = false;
			MonoBehaviour.print("OnAdBannerFailedToLoad  to load: " + args.Message);
		}
		public void OnAdMobBannerClosed(object sender, System.EventArgs args)
		{
			MonoBehaviour.print("OnAdMobBannerClosed event received.");
		}
		/// <summary>
		/// Showing needs a loaded banner. If the view is missing or not yet loaded, this starts a
		/// load and returns, so the caller must call again after OnAdBannerLoaded.
		/// </summary>
		public void ShowAdMobBanner(AdPosition adPos = AdPosition.Bottom)
		{
			Debug.Log("show banner 1");
			if(false == IsUseAdMob)
				return;
			Debug.Log("show banner 2");
			if(string.Empty == m_adMobBannerId)
			{
				Debug.Log("Set AdMobBannerId");
				return;
			}
			Debug.Log("show banner 3");
			if(m_admobBannerView == null)
			{
				LoadAdMobBanner();
				return;
			}
			Debug.Log("show banner 4");
			if(m_isBannerLoaded == false)
			{
				LoadAdMobBanner();
				return;
			}
			Debug.Log("show banner 5");
			m_admobBannerView.Show();
		}
		public void HideAdMobBanner()
		{
			// Before a load completes there is nothing to hide; a later load is hidden by
			// OnAdBannerLoaded when the purchase exists.
			if(m_admobBannerView != null && m_isBannerLoaded == true)
			{
				Debug.Log("admob hide");
				m_admobBannerView.Hide();
			}
		}
		
		/// <summary>
		/// Same lazy pattern as the banner: one InterstitialAd per manager, handlers attached once,
		/// a new request on each call.
		/// </summary>
		public void LoadAdMobInterstitial()
		{
			if(m_adMobInterstitial == null)
			{
				m_adMobInterstitial = new InterstitialAd(m_adMobInterstitialId);
				m_adMobInterstitial.OnAdLoaded += OnAdInterstitialLoaded;
				m_adMobInterstitial.OnAdFailedToLoad += OnAdInterstitialFailedToLoad;
				m_adMobInterstitial.OnAdClosed += OnAdMobInterstitialClosed;
				
				
			}
			AdRequest request = new AdRequest.Builder()
				.Build();
			m_adMobInterstitial.LoadAd(request);
		}
		public void OnAdInterstitialLoaded(object sender, System.EventArgs args)
		{
			m_isInterstitalLoaded = true;
			m_loadInterstitialFailedCount = 0;
			MonoBehaviour.print("OnAdInterstitialLoaded event received.");
		}
		
		public void OnAdInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			m_isInterstitalLoaded = false;
			
			// Retries right after each failure, up to five times in a row. The counter resets on a
			// successful load, so after five straight failures loading stops until something else
			// calls LoadAdMobInterstitial.
			if(m_loadInterstitialFailedCount < 5)
			{
				LoadAdMobInterstitial();
				m_loadInterstitialFailedCount++;
			}
			
			MonoBehaviour.print("OnAdInterstitialFailedToLoad  to load: " + args.Message+"Count :"+m_loadInterstitialFailedCount);
		}
		
		public void OnAdMobInterstitialClosed(object sender, System.EventArgs args)
		{
			m_isInterstitalLoaded = false;
			// Preloads the next interstitial as soon as one closes, so a later show finds it
			// ready.
			LoadAdMobInterstitial();
			MonoBehaviour.print("OnAdMobInterstitialClosed event received.");
		}
		
		public bool IsInterstitalLoaded()
		{
			return m_isInterstitalLoaded;
		}
		
		public void ShowAdMobInterstisial(bool isForce=false)
		{
			if(false == IsUseAdMob)
				return;
			// The counter grows on every call, including calls rejected below, and resets only
			// when the method runs to its end.
			m_adMobInterstiscialRequestCount++;
			if(isForce == false)
			{
				// The first call after a reset only starts a load. With
				// AdMobInterstiscialDelayCount 3, call 1 loads, call 2 is rejected by the count
				// check, and call 3 may show if the ad is loaded and the time and roll allow.
				if(m_adMobInterstiscialRequestCount == 1)
				{
					LoadAdMobInterstitial();
					return;
				}
				if(m_isInterstitalLoaded == false)
					return;
				if(AdMobInterstiscialDelayCount > m_adMobInterstiscialRequestCount)	
					return;
				if(AdMobInterstiscialMinute >= (System.DateTime.UtcNow - m_lastAdMobInterstisialTime).TotalMinutes)
					return;
				
				if(m_kAdmobIntersticialProb < UnityEngine.Random.Range(0f,100f))
				{
					return;
				}
				
				m_adMobInterstitial.Show();
			}
			else
			{
				// Forced calls skip the counter, time and roll checks. If nothing is loaded they
				// only start a load, yet still fall through and reset the timer and counter below.
				if(m_isInterstitalLoaded == false)
					LoadAdMobInterstitial();
				else
					m_adMobInterstitial.Show();
			}
			
			// Persisting the time keeps the minute gap across app restarts; Initialize reads it
			// back.
			m_lastAdMobInterstisialTime = System.DateTime.UtcNow;
			PlayerPrefs.SetInt(m_lastAdMobInterstisialTimeKey, Utility.ConvertToUnixTimestamp(m_lastAdMobInterstisialTime));
			m_adMobInterstiscialRequestCount = 0;
		}
		/// <summary>
		/// Marks Chartboost as in use, pre-caches an interstitial at the default location and
		/// subscribes the close handler.
		/// </summary>
		public void InitChartBoost()
		{
			m_isUseChartBoost = true;
			Chartboost.cacheInterstitial(CBLocation.Default);
			Chartboost.didCloseInterstitial += didCloseInterstitial;
		}
		
		
		private void didCloseMoreApps( CBLocation location) {
			
			// If the event system was turned off, it is turned back on, and SystemManager.Resume
			// restores the time scale and runs the resume callbacks.
			if( UnityEngine.EventSystems.EventSystem.current.enabled == false)
			{
				UnityEngine.EventSystems.EventSystem.current.enabled = true;
				SystemManager.Instance.Resume();
			}
			Debug.Log( location.ToString() + "didCloseMoreApps");
		}
		
		private void didCloseInterstitial(CBLocation location)
		{
		}
		public void ShowChartBoostInterstiscial()
		{
			if(IsUseChartBoost == false)
				return;
			Chartboost.showInterstitial(CBLocation.Default);
		}
		/// <summary>
		/// Unlike the other Chartboost show methods, this one does not check IsUseChartBoost, so it
		/// also runs in no-ad mode.
		/// </summary>
		public void ShowChartBoostMoreApps()
		{
			Debug.Log("Show More Apps 1");
			Debug.Log("Show More Apps 2");
			Chartboost.showMoreApps(CBLocation.Default);
			
		}
		
		public void ShowChartBoostVideo()
		{
			if(IsUseChartBoost == false)
				return;
			Chartboost.showRewardedVideo(CBLocation.Default);
		}
		
		/// <summary>
		/// These add caller handlers to static Chartboost events; each call adds another
		/// subscription, and none are removed here.
		/// </summary>
		public void ChartShowInterstitialOpenFunc(System.Action<CBLocation> _didShowInterstitial)
		{
			Chartboost.didDisplayInterstitial += _didShowInterstitial;			
		}
		public void ChartShowInterstitialCloseFunc(System.Action<CBLocation> _didCloseInterstitial)
		{
			Chartboost.didCloseInterstitial += _didCloseInterstitial;
		}
		public void ChartboostMoreAppOpenFunc(System.Action<CBLocation> _didDisplayMoreApps)
		{
			Chartboost.didDisplayMoreApps += _didDisplayMoreApps;
		}
		public void ChartboostMoreAppCloseFunc(System.Action<CBLocation> _didCloseMoreApps)
		{
			Chartboost.didCloseMoreApps += _didCloseMoreApps;
		}
		
		
		
		
		AdsTurn		m_bitAdsTurn	= AdsTurn.None;
		AdsTurn		m_prevAdsTurn	= AdsTurn.None;
		
		List<AdsTurn>  m_priorityList;
		
		
		/// <summary>
		/// Returns the previous turn value, not m_bitAdsTurn.
		/// </summary>
		public AdsTurn adsTurn
		{
			get { return m_prevAdsTurn; }
		}
		
		/// <summary>
		/// Resets both turn values and rebuilds the priority order as AdColony then UnityAds;
		/// Vungle is not in the list.
		/// </summary>
		public void InitValue()
		{
			m_bitAdsTurn = AdsTurn.None;
			m_prevAdsTurn = AdsTurn.None;
			
			
			m_priorityList = new List<AdsTurn>();
			
			m_priorityList.Add( AdsTurn.AdColony);
			m_priorityList.Add( AdsTurn.UnityAds);
			
			
		}
		
		
		bool m_isNoTouchAdsEnable;
		bool m_isPlaying = false;
		
		private System.Action<bool> m_videoFinishAction;
		/// <summary>
		/// The getter honours no-ad mode while the setter stores the raw value, so setting true can
		/// still read back false.
		/// </summary>
		public bool IsNoTouchAdsEnable
		{
			get { return m_isNoTouchAdsEnable&&false==m_isNoAdModeActivate; }
			set { m_isNoTouchAdsEnable = value; }
		}
	}
}
