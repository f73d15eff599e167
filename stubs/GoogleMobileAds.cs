// Stand-in for the Google Mobile Ads (AdMob) plugin: banners and interstitials that load in the
// next frame and print when they show, hide or are destroyed; a loaded banner shows unless
// hidden. An empty ad unit id fails to load, as an invalid one does.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom,
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public abstract class AdView
	{
		protected string m_adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd( AdRequest request)
		{
			Engine.RunNextFrame( () =>
			{
				if( string.IsNullOrEmpty( m_adUnitId))
				{
					OnAdFailedToLoad?.Invoke( this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
				}
				else
				{
					loaded();
					OnAdLoaded?.Invoke( this, EventArgs.Empty);
				}
			});
		}
		protected virtual void loaded()
		{
		}
		protected void close()
		{
			OnAdClosed?.Invoke( this, EventArgs.Empty);
		}
	}

	public class BannerView : AdView
	{
		AdPosition m_position;
		bool m_isHidden;
		bool m_isShown;

		public BannerView( string adUnitId, AdSize size, AdPosition position)
		{
			m_adUnitId = adUnitId;
			m_position = position;
		}
		protected override void loaded()
		{
			if( false == m_isHidden && false == m_isShown)
			{
				Show();
			}
		}
		public void Show()
		{
			m_isHidden = false;
			m_isShown = true;
			Console.WriteLine( "AdMob banner " + m_adUnitId + " shows at the " + m_position);
		}
		public void Hide()
		{
			m_isHidden = true;
			m_isShown = false;
			Console.WriteLine( "AdMob banner " + m_adUnitId + " hides");
		}
		public void Destroy()
		{
			Console.WriteLine( "AdMob banner " + m_adUnitId + " is destroyed");
		}
	}

	// A shown interstitial is closed at once.
	public class InterstitialAd : AdView
	{
		public InterstitialAd( string adUnitId)
		{
			m_adUnitId = adUnitId;
		}
		public void Show()
		{
			Console.WriteLine( "AdMob interstitial " + m_adUnitId + " shows");
			close();
		}
	}
}
