/*
 * These tests check the rules behind play, mostly by calling the singletons directly (UserManager,
 * GameManager, DRABEROAdManager, TouchUtility, UIManager, SystemManager) alongside Host input.
 * Each starts a fresh Play and calls Output() just before the call under test, so the checks see
 * only that call's lines. Stage progress is set up through ClearStages, which clears stages
 * without playing them, so no attempts are counted.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using PelbeLor;
using PelbeLor.Library;
using Xunit;

// The rules that play rests on, related cases together.
public class RuleTests
{
	[Fact]
	public void ClearingAStageCountsOnceAndReportsItsThresholds()
	{
		using( var play = new Play())
		{
			play.ClearStages( 49);
			play.Output();
			// Clearing stage 50 reports the score and both reached achievements, clear10 and
			// clear50, but neither clear75 nor totalattempts.
			UserManager.Instance.ClearStage( 50);
			string output = play.Output();
			Assert.Contains( "score 50 reported to android-toplevels", output);
			Assert.Contains( "achievement android-clear10 at 100%", output);
			Assert.Contains( "achievement android-clear50 at 100%", output);
			Assert.DoesNotContain( "clear75", output);
			Assert.DoesNotContain( "totalattempts", output);
			// Clearing the same stage again reports nothing and leaves LastClearStage at 50.
			UserManager.Instance.ClearStage( 50);
			Assert.DoesNotContain( "reported", play.Output());
			Assert.Equal( 50, UserManager.Instance.LastClearStage());

			// Stages 1 to 50 are cleared again, and their lines are dropped. Clearing 100 reports
			// totalattempts with 0, since no stage was played.
			play.ClearStages( 99);
			play.Output();
			UserManager.Instance.ClearStage( 100);
			output = play.Output();
			Assert.Contains( "score 0 reported to android-totalattempts", output);
			Assert.Contains( "achievement android-clear100 at 100%", output);
		}
	}

	[Fact]
	public void AttemptsCountOnlyPastTheLastClearedStage()
	{
		using( var play = new Play())
		{
			play.ClearStages( 3);
			// Stage 2 is at or below the last cleared stage, 3. Hitting the block after 120 frames
			// restarts it without counting an attempt or showing the label, while starting stage 4
			// counts one attempt.
			play.StartStage( 2);
			play.Host.Wait( 120);
			Assert.Equal( GameManager.State.kGame, GameManager.Instance.GetState());
			Assert.Equal( 0, UserManager.Instance.TotalAttemtps);
			Assert.DoesNotContain( "Total Attempts", play.Show());
			GameManager.Instance.StartStage( 4);
			Assert.Equal( 1, UserManager.Instance.TotalAttemtps);
		}
	}

	[Fact]
	public void StageListAfterTheLastStageOpensOnTheLastPage()
	{
		using( var play = new Play())
		{
			play.ClearStages( 100);
			play.Host.Click( "UITitle/BtPlay");
			// With all 100 cleared, the list opens on the last page, which starts at 76. That page
			// has BtLeft but no BtRight, and it is locked.
			Assert.Equal( 76, play.Host.StageButtons()[ 0].Stage);
			Assert.StartsWith( "UIStage: BtLeft, BtBack, PanelLocked", play.Show());
			Assert.DoesNotContain( "stages", play.Show());
		}
	}

	[Fact]
	public void GoingOnPastTheFreeStagesWithoutTheUnlockOpensPageTwo()
	{
		using( var play = new Play())
		{
			play.ClearStages( 24);
			play.StartStage( 25);
			play.ClearPlayingStage();
			play.Host.Click( "UIClear/BtPlay");
			// Without the unlock, going on from 25 opens the locked page starting at 26, and the
			// current stage stays 25.
			Assert.StartsWith( "UIStage: BtLeft, BtRight, BtBack, PanelLocked", play.Show());
			Assert.Equal( 26, play.Host.StageButtons()[ 0].Stage);
			Assert.Equal( 25, GameManager.Instance.GetCurrentStage());
		}
	}

	[Fact]
	public void PauseFromTheClearPanelStaysOnTheResultAndEndsInTheList()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			play.ClearPlayingStage();
			// The pause opened from the clear panel returns to the result on Resume, and BtPause
			// there ends in the list.
			play.Host.Back();
			play.Host.Click( "UIPause/BtResume");
			Assert.Equal( GameManager.State.kResult, GameManager.Instance.GetState());
			Assert.StartsWith( "UIClear", play.Show());
			play.Host.Back();
			play.Host.Click( "UIPause/BtPause");
			Assert.StartsWith( "UIStage", play.Show());
			Assert.DoesNotContain( "UIClear", play.Show());
		}
	}

	[Fact]
	public void InterstitialWaitsForItsGatesUnlessForced()
	{
		using( var play = new Play())
		{
			play.Host.Wait( 1);
			var ads = DRABEROAdManager.Instance;
			// While AdMobInterstiscialMinute is 10, none of the ten calls shows the ad. At -1,
			// calls are repeated up to 40 times and stop at the first output with "shows".
			ads.AdMobInterstiscialMinute = 10;
			play.Output();
			for( int i = 0; i < 10; ++i)
			{
				ads.ShowAdMobInterstisial();
			}
			Assert.DoesNotContain( "interstitial android-interstitial-0001 shows", play.Output());

			ads.AdMobInterstiscialMinute = -1;
			string output = string.Empty;
			for( int i = 0; i < 40 && false == output.Contains( "shows"); ++i)
			{
				ads.ShowAdMobInterstisial();
				output += play.Output();
			}
			Assert.Contains( "interstitial android-interstitial-0001 shows", output);

			// Closing reloads; a forced call shows at once when loaded, else only loads.
			ads.ShowAdMobInterstisial( true);
			Assert.DoesNotContain( "shows", play.Output());
			// A single frame is enough for the reload before the second forced call.
			play.Host.Wait( 1);
			ads.ShowAdMobInterstisial( true);
			Assert.Contains( "interstitial android-interstitial-0001 shows", play.Output());
		}
	}

	[Fact]
	public void FailedInterstitialLoadsRetryAtMostFiveTimes()
	{
		using( var play = new Play())
		{
			// The wait lets the destroy take effect before the manager is created and AdMob is set
			// up again.
			Object.Destroy( DRABEROAdManager.Instance.gameObject);
			play.Host.Wait( 1);
			DRABEROAdManager.Create();
			DRABEROAdManager.Instance.InitAdMob();
			play.Output();
			DRABEROAdManager.Instance.ShowAdMobInterstisial();
			play.Host.Wait( 10);
			// Six failures are the first load and five retries within the 10 frames.
			Assert.Equal( 6, Regex.Matches( play.Output(), "OnAdInterstitialFailedToLoad").Count);
		}
	}

	[Fact]
	public void ChartboostAdsStopInNoAdsModeButMoreApps()
	{
		using( var play = new Play())
		{
			var ads = DRABEROAdManager.Instance;
			play.Output();
			ads.ShowChartBoostVideo();
			Assert.Contains( "Chartboost rewarded video shows", play.Output());
			// After ActivateNoAds, the video and interstitial calls print nothing, while more apps
			// still shows.
			ads.ActivateNoAds();
			ads.ShowChartBoostVideo();
			ads.ShowChartBoostInterstiscial();
			ads.ShowChartBoostMoreApps();
			string output = play.Output();
			Assert.Contains( "Chartboost more apps shows", output);
			Assert.DoesNotContain( "rewarded", output);
			Assert.DoesNotContain( "Chartboost interstitial", output);
		}
	}

	[Fact]
	public void TouchesGoByPriorityAndStopAtAForceObjectThatClaims()
	{
		using( var play = new Play())
		{
			var touched = new List<string>();
			var high = new GameObject( "High");
			high.AddComponent<BoxCollider2D>();
			// High claims touches inside its collider with priority 10. Middle takes every touch
			// with priority 20, but does not claim them.
			high.AddComponent<TouchColliderObject>().SetForce( true);
			TouchUtility.SetCallback( "High", ( phase, pos) => touched.Add( "High"), 10);
			var middle = new GameObject( "Middle").AddComponent<TouchAllObject>();
			middle.SetForce( false);
			TouchUtility.SetCallback( "Middle", ( phase, pos) => touched.Add( "Middle " + phase), 20);
			// On the title, before any stage, neither callback runs.
			play.Host.Down();
			Assert.Empty( touched);

			play.StartStage( 1);
			play.Host.Down();
			// Middle, with the larger priority value, runs first. High then claims the touch, so
			// the game gets no hold and IsStop stays false.
			Assert.Equal( new[] { "Middle Began", "High" }, touched);
			Assert.False( GameManager.Instance.IsStop());

			// Outside its collider the force object does not claim, so the touch goes on.
			high.transform.position = new Vector3( 2, 2);
			play.Host.Up();
			play.Host.Down();
			// Once moved away, High is not called, and the hold reaches the game.
			Assert.Equal( new[] { "Middle Began", "High", "Middle Ended", "Middle Began" }, touched);
			Assert.True( GameManager.Instance.IsStop());

			// A callback that shows another touch object does not cut the dispatch short.
			var popup = new GameObject( "Popup").AddComponent<TouchAllObject>();
			popup.gameObject.SetActive( false);
			// Middle's new callback activates the popup on release. The game still gets the
			// release, so IsStop goes back to false.
			TouchUtility.SetCallback( "Middle", ( phase, pos) => popup.gameObject.SetActive( true), 20);
			play.Host.Up();
			Assert.False( GameManager.Instance.IsStop());
		}
	}

	[Fact]
	public void FadeCallsBackAtFullCoverAndWhenClearAndSwallowsBack()
	{
		using( var play = new Play())
		{
			var called = new List<string>();
			// For the first 10 frames no callback has run, and the message is shown. A Back press
			// during the fade opens nothing.
			UIManager.Instance.UIFade.DoFadeInOut( Color.white, 0.25f, () => called.Add( "in"), 0.25f, () => called.Add( "out"), 0.5f, "Fading");
			play.Host.Wait( 10);
			Assert.Empty( called);
			Assert.Contains( "LbMessage \"Fading\"", play.Show());
			play.Host.Back();
			Assert.DoesNotContain( "UIExit", play.Show());
			play.Host.Wait( 10);
			// By frame 20 "in" has run with the fade fully opaque, and by frame 80 "out" has run
			// and UIFade is gone.
			Assert.Equal( new[] { "in" }, called);
			Assert.True( 1.0f <= GameObject.Find( "Fade").GetComponent<UI2DSprite>().alpha);
			play.Host.Wait( 60);
			Assert.Equal( new[] { "in", "out" }, called);
			Assert.DoesNotContain( "UIFade", play.Show());
		}
	}

	[Fact]
	public void PauseMutesAndResumeRestoresTheSavedSoundChoice()
	{
		using( var play = new Play())
		{
			SystemManager.Instance.Pause();
			Assert.True( SystemManager.Instance.IsPaused);
			Assert.Equal( 0.0f, AudioListener.volume);
			// Resume sets volume to 1 only when sound is on. After BtSound mutes it, a pause and
			// resume leave volume at 0.
			SystemManager.Instance.Resume();
			Assert.Equal( 1.0f, Time.timeScale);
			Assert.Equal( 1.0f, AudioListener.volume);
			play.Host.Click( "UITitle/BtSound");
			SystemManager.Instance.Pause();
			SystemManager.Instance.Resume();
			Assert.Equal( 0.0f, AudioListener.volume);
		}
	}

	[Fact]
	public void BackKeyGoesToTheTopmostPanel()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			// Each Back goes to the topmost panel: the first opens the pause, the second closes it
			// back to play, and after BtPause a Back goes from the list to the title.
			play.Host.Back();
			Assert.Contains( "UIPause", play.Show());
			play.Host.Back();
			Assert.DoesNotContain( "UIPause", play.Show());
			Assert.Equal( GameManager.State.kGame, GameManager.Instance.GetState());
			play.Host.Back();
			play.Host.Click( "UIPause/BtPause");
			play.Host.Back();
			Assert.StartsWith( "UITitle", play.Show());
		}
	}
}
