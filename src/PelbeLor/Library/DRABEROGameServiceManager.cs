using UnityEngine;
using System.Collections.Generic;

using PelbeLor.Library.Unity;

namespace PelbeLor.Library
{
	/// <summary>
	/// Signs in to the game service and reports leaderboards and achievements under their ids for
	/// this platform.
	/// </summary>
	public class DRABEROGameServiceManager : TMonoSingleton<DRABEROGameServiceManager>
	{
		Dictionary<string, string> m_achievementIdMap = new Dictionary<string, string>();
		Dictionary<string, string> m_leaderBoardIdMap = new Dictionary<string, string>();

		public void GameServiceInitialize( List<DRABEROPlatformIdData> achievementList, List<DRABEROPlatformIdData> leaderBoardList)
		{
			Social.localUser.Authenticate( ( isSuccess) => Debug.Log( "game service sign-in " + isSuccess));
			addIds( m_achievementIdMap, achievementList);
			addIds( m_leaderBoardIdMap, leaderBoardList);
		}
		void addIds( Dictionary<string, string> idMap, List<DRABEROPlatformIdData> idList)
		{
			foreach( var idData in idList)
			{
				idMap[ idData.Key] = ( RuntimePlatform.Android == Application.platform) ? idData.AndroidId : idData.IOSId;
			}
		}

		/// <summary>
		/// A key that the lists don't name reports nothing.
		/// </summary>
		public void ReportScoreLeaderBoard( string key, long score)
		{
			if( true == m_leaderBoardIdMap.ContainsKey( key))
			{
				Social.ReportScore( score, m_leaderBoardIdMap[ key], ( isSuccess) => Debug.Log( "report score " + key + " " + isSuccess));
			}
		}
		public void UnLockAchievement( string key, float percent)
		{
			if( true == m_achievementIdMap.ContainsKey( key))
			{
				Social.ReportProgress( m_achievementIdMap[ key], percent, ( isSuccess) => Debug.Log( "unlock achievement " + key + " " + isSuccess));
			}
		}
		public void ShowLeaderBoardUI()
		{
			Social.ShowLeaderboardUI();
		}
		public void ShowAchievenmentUI()
		{
			Social.ShowAchievementsUI();
		}
	}
}
