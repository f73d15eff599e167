/*
 * Each test makes a Play, which sends printed output to a buffer and starts the game on its own
 * temporary PlayerPrefs file, then drives the game through Host clicks, frame waits, holds and
 * back presses. It checks the text from Show(), the buffered output and the managers' singletons.
 * Output() empties the buffer, so a bare call before an action drops older lines and the next call
 * returns only what that action printed. Restart keeps the prefs file, which is how saved choices
 * are checked. Tests run one at a time, as the assembly turns off parallel runs, because they
 * share Console.Out, AudioListener, Time.timeScale and the singletons.
 */
using UnityEngine;
using PelbeLor.Library;
using Xunit;

// What the player can do, played as the player would.
public class PlayerTests
{
	/// <summary>
	/// Paths are taken from under the object named "UI Root", so they start at the panel, as in
	/// "UIExit/Bg".
	/// </summary>
	static Transform find( string path)
	{
		return GameObject.Find( "UI Root").transform.FindChild( path);
	}

	[Fact]
	public void StartUpOpensTheTitleWithItsServicesAndAds()
	{
		using( var play = new Play())
		{
			play.Host.Wait( 1);
			string output = play.Output();
			Assert.StartsWith( "UITitle: BtPlay, BtSound, BtGameService, BtGameService/LbGameService \"Google Play\"", play.Show());
			Assert.Contains( "AdMob banner android-banner-0001 shows at the Bottom", output);
			Assert.Contains( "Chartboost interstitial shows at Default", output);
			Assert.Contains( "Google Analytics session starts", output);
			Assert.Contains( "Game service: local user signed in", output);
		}
		// The second Play starts only after the first is disposed, which has put Console.Out back
		// and deleted the first prefs file. The platform alone decides the service label and the
		// ad networks.
		using( var play = new Play( RuntimePlatform.IPhonePlayer))
		{
			play.Host.Wait( 1);
			string output = play.Output();
			Assert.Contains( "LbGameService \"Game Center\"", play.Show());
			Assert.Contains( "AdMob banner ios-banner-0001 shows", output);
			Assert.Contains( "OpenClik FullScreen ad shows", output);
			Assert.DoesNotContain( "Chartboost", output);
		}
	}

	[Fact]
	public void SoundToggleMutesAndIsReadBackAtTheNextStart()
	{
		using( var play = new Play())
		{
			// Restart starts a new host on the same prefs file, so the two checks after it show
			// that the mute was saved and read back.
			play.Host.Click( "UITitle/BtSound");
			Assert.Equal( 0.0f, AudioListener.volume);
			Assert.Contains( "BtSound/Disabled", play.Show());
			play.Restart();
			Assert.Equal( 0.0f, AudioListener.volume);
			Assert.Contains( "BtSound/Disabled", play.Show());
			play.Host.Click( "UITitle/BtSound");
			Assert.Equal( 1.0f, AudioListener.volume);
			Assert.DoesNotContain( "Disabled", play.Show());
		}
	}

	[Fact]
	public void GameServicePanelOpensTheServiceScreens()
	{
		using( var play = new Play())
		{
			play.Host.Click( "UITitle/BtGameService");
			Assert.Contains( "UIGameService: Bg, LbTitle \"Google Play Game Service\"", play.Show());
			Assert.Equal( 96, find( "UIGameService/BtLeaderboards/Icon").GetComponent<UI2DSprite>().width);
			// This drops the lines printed while the panel opened. Only the leaderboards line is
			// then checked, although both buttons are clicked.
			play.Output();
			play.Host.Click( "UIGameService/BtLeaderboards");
			play.Host.Click( "UIGameService/BtAchievements");
			Assert.Contains( "Game service: leaderboards screen", play.Output());
			play.Host.Back();
			Assert.DoesNotContain( "UIGameService", play.Show());
		}
	}

	[Fact]
	public void StageListOpensOnTheNextUnplayedStagesPage()
	{
		using( var play = new Play())
		{
			// ClearStages marks stages 1 to 30 through UserManager without playing them. Page one
			// lists 1 to 25, as the BtLeft check shows, so the next unplayed stage, 31, falls on
			// the page that starts at 26.
			play.ClearStages( 30);
			play.Host.Click( "UITitle/BtPlay");
			string seen = play.Show();
			// The page starting at 26 shows PanelLocked and no "stages" text, so a locked page
			// shows the panel instead of its numbers.
			Assert.StartsWith( "UIStage: BtLeft, BtRight, BtBack, PanelLocked", seen);
			Assert.DoesNotContain( "UITitle", seen);
			Assert.DoesNotContain( "stages", seen);
			Assert.Equal( 26, play.Host.StageButtons()[ 0].Stage);
			Assert.Equal( LogicConstants.kNumStageInPage, play.Host.StageButtons().Count);
			play.Host.Click( "UIStage/BtLeft");
			Assert.StartsWith( "UIStage: BtRight, BtBack, stages 1 2 3", play.Show());
			// Removing "\r" lets the line-end check pass whatever line endings Show() uses.
			Assert.Contains( " 24 25\n", play.Show().Replace( "\r", string.Empty));
			play.Host.Click( "UIStage/BtBack");
			Assert.StartsWith( "UITitle", play.Show());
		}
	}

	[Fact]
	public void UnlockRefusedUnpaidThenPaidUnlocksAndRestores()
	{
		using( var play = new Play())
		{
			// With 99 cleared, the list opens on the page that holds stage 100. The first unlock
			// is refused while AppStore.IsPaying is false, and the panel stays.
			play.ClearStages( 99);
			play.Host.Click( "UITitle/BtPlay");
			play.Host.Click( "UIStage/PanelLocked/BtUnlock");
			play.Host.Wait( 1);
			Assert.Contains( "PanelLocked", play.Show());
			AppStore.IsPaying = true;
			play.Host.Click( "UIStage/PanelLocked/BtUnlock");
			play.Host.Wait( 1);
			Assert.DoesNotContain( "PanelLocked", play.Show());
			Assert.Contains( "stages 76 77", play.Show());
			// The paid unlock also hides the banner and turns AdMob off.
			Assert.Contains( "AdMob banner android-banner-0001 hides", play.Output());
			Assert.False( DRABEROAdManager.Instance.IsUseAdMob);

			// With the unlock, going on from the last stage opens the list.
			play.Host.ClickStage( 100);
			play.Host.Wait( Play.kFramesToPlay);
			play.ClearPlayingStage();
			// After the last stage is cleared, going on opens the list, and the current stage
			// stays at 100.
			play.Host.Click( "UIClear/BtPlay");
			Assert.StartsWith( "UIStage", play.Show());
			Assert.Equal( 100, GameManager.Instance.GetCurrentStage());

			// Paying is switched off before the restart, so the list opening unlocked is checked
			// after BtRestorePurchase with no new payment.
			AppStore.IsPaying = false;
			play.Restart();
			play.Host.Click( "UITitle/BtRestorePurchase");
			play.Host.Wait( 1);
			play.Host.Click( "UITitle/BtPlay");
			Assert.DoesNotContain( "PanelLocked", play.Show());
		}
	}

	[Fact]
	public void StageButtonPlaysTheStage()
	{
		using( var play = new Play())
		{
			play.Host.Click( "UITitle/BtPlay");
			play.Output();
			play.Host.ClickStage( 1);
			// The attempt is counted, and Fx3 is played, at the click itself, before the fade has
			// run.
			Assert.Contains( "AudioSource Fx3 plays", play.Output());
			Assert.Equal( 1, UserManager.Instance.TotalAttemtps);
			play.Host.Wait( 30);
			Assert.Contains( "LbMessage \"Level 1\"", play.Show());
			Assert.Contains( "LbTotalAttempts \"Total Attempts : 1\"", play.Show());
			// The remaining 65 frames complete kFramesToPlay, after which the state is kGame.
			play.Host.Wait( Play.kFramesToPlay - 30);
			Assert.Equal( GameManager.State.kGame, GameManager.Instance.GetState());
			Transform stage = GameObject.Find( "Stage(Clone)").transform;
			Vector3 stageAt = stage.position;
			Vector3 blockAt = stage.FindChild( "Block1").position;
			// This is the world position of the point at local (0.5, 0) on Rotation. If it
			// changes, Rotation has turned.
			Vector3 rotationEnd = stage.FindChild( "Rotation").TransformPoint( new Vector3( 0.5f, 0));
			play.Host.Wait( 10);
			Assert.True( stage.position.y < stageAt.y);
			Assert.NotEqual( blockAt.x, stage.FindChild( "Block1").position.x);
			Assert.NotEqual( rotationEnd, stage.FindChild( "Rotation").TransformPoint( new Vector3( 0.5f, 0)));
			Assert.NotNull( GameObject.Find( "Shadow(Clone)"));
		}
	}

	[Fact]
	public void HoldingStopsTheScroll()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			Transform stage = GameObject.Find( "Stage(Clone)").transform;
			// The height is read after the hold starts. It must stay the same through 10 frames,
			// and it drops again one frame after release.
			play.Host.Down();
			float heldAt = stage.position.y;
			play.Host.Wait( 10);
			Assert.Equal( heldAt, stage.position.y);
			play.Host.Up();
			play.Host.Wait( 1);
			Assert.True( stage.position.y < heldAt);
		}
	}

	[Fact]
	public void TouchingABlockRestartsTheStage()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			var stage = GameObject.Find( "Stage(Clone)");
			play.Output();
			// With no hold, the first block is hit within 120 frames. Fx4 is played, the stage is
			// replaced, and attempts reach 2.
			play.Host.Wait( 120);
			Assert.Contains( "AudioSource Fx4 plays", play.Output());
			// Unity's overloaded == makes a destroyed object equal null while the reference still
			// exists, which Assert.Null would not see.
			Assert.True( null == stage);
			Assert.NotNull( GameObject.Find( "Stage(Clone)"));
			Assert.Equal( 2, UserManager.Instance.TotalAttemtps);
			Assert.Equal( GameManager.State.kGame, GameManager.Instance.GetState());
		}
	}

	[Fact]
	public void ReachingTheFinishLineClearsTheStage()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			play.Output();
			// ClearPlayingStage holds from frame 55 to frame 115 and then runs 200 frames to the
			// finish line.
			play.ClearPlayingStage();
			string output = play.Output();
			Assert.Contains( "Game service: score 1 reported to android-toplevels", output);
			Assert.Contains( "AudioSource Fx2 plays", output);
			Assert.StartsWith( "UIClear: Bg, LbTitle \"Level 1 Cleared!\"", play.Show());
			Assert.True( UserManager.Instance.IsClearStage( 1));
			Assert.Null( GameObject.Find( "Stage(Clone)"));
		}
	}

	[Fact]
	public void ClearPanelReplaysGoesOnAndPausesOnBack()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			play.ClearPlayingStage();
			// Replaying stage 1, which is already cleared, hides the attempts label. Going on to
			// stage 2 counts its first attempt, so the total becomes 2.
			play.Host.Click( "UIClear/BtReplay");
			play.Host.Wait( Play.kFramesToPlay);
			Assert.Equal( 1, GameManager.Instance.GetCurrentStage());
			Assert.DoesNotContain( "Total Attempts", play.Show());
			play.ClearPlayingStage();
			play.Host.Click( "UIClear/BtPlay");
			play.Host.Wait( Play.kFramesToPlay);
			Assert.Equal( 2, GameManager.Instance.GetCurrentStage());
			Assert.Contains( "\"Total Attempts : 2\"", play.Show());
			play.ClearPlayingStage();
			// Back on the clear panel opens UIPause rather than the title.
			play.Host.Back();
			Assert.Contains( "UIPause", play.Show());
		}
	}

	[Fact]
	public void PauseStopsTimeAndResumesOrEndsTheStage()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			play.Host.Click( "UIGame/TopRight/BtPause");
			Assert.Contains( "UIPause", play.Show());
			Assert.Equal( 0.0f, Time.timeScale);
			Assert.Equal( 0.0f, AudioListener.volume);
			play.Host.Click( "UIPause/BtResume");
			Assert.Equal( 1.0f, AudioListener.volume);
			Assert.Equal( GameManager.State.kGame, GameManager.Instance.GetState());

			// Host.Pause and Host.Resume come from the app's side, not from the button. Resuming
			// shows an interstitial.
			play.Host.Pause();
			Assert.Contains( "UIPause", play.Show());
			play.Output();
			play.Host.Resume();
			Assert.Contains( "AdMob interstitial android-interstitial-0001 shows", play.Output());
			play.Host.Click( "UIPause/BtPause");
			play.Host.Wait( 1);
			Assert.StartsWith( "UIStage", play.Show());
			Assert.Null( GameObject.Find( "Stage(Clone)"));

			// No interstitial while the store's purchase is under way.
			play.Host.Click( "UIStage/BtRight");
			play.Host.Click( "UIStage/PanelLocked/BtUnlock");
			play.Host.Pause();
			play.Host.Resume();
			Assert.DoesNotContain( "interstitial", play.Output());
		}
	}

	[Fact]
	public void BackOnTheTitleAsksToExit()
	{
		using( var play = new Play())
		{
			// Back on the title opens UIExit and stops time. Resume starts time again, and BtExit
			// stops the host.
			play.Host.Back();
			Assert.Contains( "UIExit", play.Show());
			Assert.Equal( 0.0f, Time.timeScale);
			play.Host.Click( "UIExit/BtResume");
			Assert.DoesNotContain( "UIExit", play.Show());
			Assert.Equal( 1.0f, Time.timeScale);
			play.Host.Back();
			play.Host.Click( "UIExit/BtExit");
			Assert.False( play.Host.IsRunning);
		}
	}

	[Fact]
	public void ProgressIsReadBackAtTheNextStart()
	{
		using( var play = new Play())
		{
			play.StartStage( 1);
			play.ClearPlayingStage();
			play.Restart();
			// Both values come from the saved prefs that the new host reads. The one attempt is
			// from starting stage 1.
			Assert.Equal( 1, UserManager.Instance.LastClearStage());
			Assert.Equal( 1, UserManager.Instance.TotalAttemtps);
		}
	}

	[Fact]
	public void PopUpIsScaledOnceFromDpiAndWidth()
	{
		using( var play = new Play())
		{
			play.Host.Back();
			play.Host.Wait( 1);
			Transform exit = find( "UIExit");
			// dpi 320 rounds up to 600, 0.9 of it is 540 of 640, against a 600 wide Bg of 640.
			Assert.Equal( 0.99f, exit.localScale.x, 3);
			// The Bg is narrowed after the first scaling. The scale stays at 0.99, so it is not
			// worked out again from Bg's width on later frames.
			find( "UIExit/Bg").GetComponent<UI2DSprite>().width = 300;
			play.Host.Wait( 1);
			Assert.Equal( 0.99f, exit.localScale.x, 3);
		}
	}

	[Fact]
	public void AdTestComponentShowsABannerWhenItStarts()
	{
		using( var play = new Play())
		{
			// The component's start runs on the next frame, so the output is cleared first and
			// read after Wait(1).
			new GameObject( "AdTest").AddComponent<admobtest>();
			play.Output();
			play.Host.Wait( 1);
			Assert.Contains( "shows at the Bottom", play.Output());
		}
	}

	[Fact]
	public void AnimationEventsDestroyOrHideTheirObject()
	{
		using( var play = new Play())
		{
			var dying = new GameObject( "Dying");
			dying.AddComponent<AnimationFunction>();
			var hiding = new GameObject( "Hiding");
			hiding.AddComponent<AnimationFunction>();
			// Die and Deactive are reached by SendMessage. The wait lets Destroy, which is
			// deferred to the frame's end, take effect.
			dying.SendMessage( "Die");
			hiding.SendMessage( "Deactive");
			play.Host.Wait( 1);
			Assert.True( null == dying);
			Assert.False( hiding.activeSelf);
		}
	}
}
