/*
 * In-game HUD opened by GameManager.ready. It shows the total attempt count only on stages not
 * cleared yet. The pause button and the back key both go to GameManager.Pause.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGame : UIBase {
	UILabel m_lbTotalAttempts;
	UIButton m_btHint;

	public override void Initialize()
	{
		m_btHint = transform.FindChild("TopRight/BtHint").GetComponent<UIButton>();
		m_lbTotalAttempts = transform.FindChild("TopLeft/LbTotalAttempts").GetComponent<UILabel>();
		m_isInitialized = true;
	}
	
	public void Open()
	{
		checkInitialize();
		// Refreshes on each Open. StartStage and restart add the attempt before ready opens this
		// panel, so the count already includes the current attempt.
		UpdateStatus();
		this.gameObject.SetActive(true);
	}
	
	public override void Close()
	{
		this.gameObject.SetActive(false);
	}

	public void UpdateStatus()
	{
		m_lbTotalAttempts.text = "Total Attempts : " + UserManager.Instance.TotalAttemtps;
		// Shown under the same rule that counts attempts: the current stage is after
		// LastClearStage.
		m_lbTotalAttempts.gameObject.SetActive(GameManager.Instance.GetCurrentStage() > UserManager.Instance.LastClearStage());

		Dictionary<string, object> eventAttribute = new Dictionary<string, object>();
		eventAttribute.Add("Level", GameManager.Instance.GetCurrentStage().ToString());
	}

	public void OnClickBtPause()
	{
		GameManager.Instance.Pause();
	}

	public void OnClickBtHint()
	{
		Dictionary<string, object> eventAttribute = new Dictionary<string, object>();
		eventAttribute.Add("Level", GameManager.Instance.GetCurrentStage().ToString());
	}

	public override bool OnBackPressed()
	{
		if(IsActive())
		{
			// The back key pauses rather than closing the HUD.
			OnClickBtPause();
			return true;
		}
		
		return false;
	}
}
