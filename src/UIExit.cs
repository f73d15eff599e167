/*
 * Exit-confirmation popup at depth 2. It pauses through SystemManager while open, resumes on
 * close, and its buttons quit the application or close the popup.
 */
using UnityEngine;
using PelbeLor;

public class UIExit : UIBase {

	public override void Initialize()
	{
		m_isInitialized = true;
	}
	
	public void Open()
	{
		checkInitialize();
		
		this.gameObject.SetActive(true);
		SystemManager.Instance.Pause();
	}
	
	public override void Close()
	{
		this.gameObject.SetActive(false);
		SystemManager.Instance.Resume();
	}

	public override int GetDepth()
	{
		return 2;
	}

	public void OnClickBtExit()
	{
		Application.Quit();
	}

	public void OnClickBtResume()
	{
		Close();
	}
}
