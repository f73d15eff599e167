// Stand-in for the game service (Google Play Games or Game Center) as Unity's Social API
// reaches it: signs the local user in, prints each report and screen, and answers success.
using System;

namespace UnityEngine
{
	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate( Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine( "Game service: local user signed in");
			callback( authenticated);
		}
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportScore( long score, string board, Action<bool> callback)
		{
			Console.WriteLine( "Game service: score " + score + " reported to " + board);
			callback( true);
		}
		public static void ReportProgress( string achievement, double progress, Action<bool> callback)
		{
			Console.WriteLine( "Game service: achievement " + achievement + " at " + progress + "%");
			callback( true);
		}
		public static void ShowLeaderboardUI()
		{
			Console.WriteLine( "Game service: leaderboards screen");
		}
		public static void ShowAchievementsUI()
		{
			Console.WriteLine( "Game service: achievements screen");
		}
	}
}
