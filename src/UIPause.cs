/*
 * Pause dialog at depth 2: opening it pauses SystemManager, closing it resumes SystemManager, and
 * its buttons either stop or resume the game.
 */
using UnityEngine;

public class UIPause : UIBase {
	public override void Initialize () {
		m_isInitialized = true;
	}

	public void Open() {
		checkInitialize();
		gameObject.SetActive (true);
		PelbeLor.SystemManager.Instance.Pause ();
	}

	public override void Close(){
		gameObject.SetActive (false);
		PelbeLor.SystemManager.Instance.Resume ();
	}

	public override int GetDepth() {
		return 2;
	}

	/// <summary>
	/// Close resumes SystemManager before GameManager.Stop runs.
	/// </summary>
	public void OnClickBtPause() {
		Close ();
		GameManager.Instance.Stop ();
	}

	public void OnClickBtResume() {
		Close ();
		GameManager.Instance.Resume ();
	}

	public override bool OnBackPressed() {
		if (true == IsActive ()) {
			OnClickBtResume ();

			return true;
		}

		return false;
	}
}
