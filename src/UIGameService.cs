/*
 * Popup with leaderboard and achievement buttons that forward to DRABEROGameServiceManager.
 * Initialize sets the title and icons for Google Play on Android and for Game Center on any other
 * platform, and the popup opens at depth 2.
 */
using UnityEngine;
using PelbeLor.Library;

public class UIGameService : UIBase {
	public override void Initialize()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			transform.FindChild("LbTitle").GetComponent<UILabel>().text = "Google Play Game Service";
			var iconLeaderboards = transform.FindChild("BtLeaderboards/Icon").GetComponent<UI2DSprite>();
			iconLeaderboards.sprite2D = Resources.Load<Sprite>("google_leaderboard");
			// NGUI's MakePixelPerfect resizes the widget to the new sprite's native size.
			iconLeaderboards.MakePixelPerfect();

			var iconAcheivements = transform.FindChild("BtAchievements/Icon").GetComponent<UI2DSprite>();
			iconAcheivements.sprite2D = Resources.Load<Sprite>("google_acheivement");
			iconAcheivements.MakePixelPerfect();
		}
		else
		{
			transform.FindChild("LbTitle").GetComponent<UILabel>().text = "Game Center";
			var iconLeaderboards = transform.FindChild("BtLeaderboards/Icon").GetComponent<UI2DSprite>();
			iconLeaderboards.sprite2D = Resources.Load<Sprite>("gamecenter_leaderboard");
			iconLeaderboards.MakePixelPerfect();
			
			var iconAcheivements = transform.FindChild("BtAchievements/Icon").GetComponent<UI2DSprite>();
			iconAcheivements.sprite2D = Resources.Load<Sprite>("gamecenter_acheievement");
			iconAcheivements.MakePixelPerfect();
		}

		m_isInitialized = true;
	}

	public void Open()
	{
		// The icons and title are set only on the first Open, because m_isInitialized stays true
		// afterward.
		checkInitialize();
		this.gameObject.SetActive(true);
	}

	public override void Close()
	{
		this.gameObject.SetActive(false);
	}

	public override int GetDepth()
	{
		// A popup over the title, so the back key closes it before the title asks to exit.
		return 2;
	}

	public void OnClickBtLeaderboard()
	{
		DRABEROGameServiceManager.Instance.ShowLeaderBoardUI();
	}

	public void OnClickBtAcheievement()
	{
		DRABEROGameServiceManager.Instance.ShowAchievenmentUI();
	}

}
