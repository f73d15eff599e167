// Stand-in for the Chartboost plugin: prints what it shows and raises the display and close
// events.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation( "Default");
		string m_name;

		CBLocation( string name)
		{
			m_name = name;
		}
		public override string ToString()
		{
			return m_name;
		}
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation> didDisplayMoreApps;
		public static event Action<CBLocation> didCloseMoreApps;

		public static void cacheInterstitial( CBLocation location)
		{
			Console.WriteLine( "Chartboost caches an interstitial at " + location);
		}
		public static void showInterstitial( CBLocation location)
		{
			Console.WriteLine( "Chartboost interstitial shows at " + location);
			didDisplayInterstitial?.Invoke( location);
			didCloseInterstitial?.Invoke( location);
		}
		public static void showMoreApps( CBLocation location)
		{
			Console.WriteLine( "Chartboost more apps shows at " + location);
			didDisplayMoreApps?.Invoke( location);
			didCloseMoreApps?.Invoke( location);
		}
		public static void showRewardedVideo( CBLocation location)
		{
			Console.WriteLine( "Chartboost rewarded video shows at " + location);
		}
	}
}
