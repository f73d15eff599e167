/*
 * Panel shown after a stage is cleared. Open writes the current stage into the title. The buttons
 * replay the stage or move on through PlayNextLevel. The back key opens the pause panel instead of
 * closing this one.
 */
using UnityEngine;

public class UIClear : UIBase {
	UILabel m_lbTitle;

	public override void Initialize()
	{
		m_lbTitle = transform.FindChild("LbTitle").GetComponent<UILabel>();
		m_isInitialized = true;
	}

	public void Open()
	{
		checkInitialize();
		// UpdateStatus needs m_lbTitle, so checkInitialize must run first.
		UpdateStatus();
		this.gameObject.SetActive(true);
	}

	public override void Close()
	{
		checkInitialize();
		this.gameObject.SetActive(false);
	}
	
	public void UpdateStatus()
	{
		m_lbTitle.text = "Level " + GameManager.Instance.GetCurrentStage() + " Cleared!";
	}

	public override bool OnBackPressed()
	{
		if(IsActive())
		{
			UIManager.Instance.UIPause.Open();
			return true;
		}
		
		return false;
	}

	public void OnClickBtShare()
	{

	}

	public void OnClickBtReplay()
	{
		GameManager.Instance.Replay();
		// Replay only starts a fade. The panel hides at once, and the stage loads at the fade's
		// midpoint.
		Close();
	}

	public void OnClickBtPlay()
	{
		GameManager.Instance.PlayNextLevel();
		Close();
	}
	
}
