/*
 * Stage-select screen that pages through stages with one fixed set of reused buttons. Initialize
 * builds a button per slot and opens on the page holding the next stage to play. SetPage relabels
 * the buttons, and UpdateStatus enables each one by progress, the stage limit and the
 * "stageunlock" purchase. Open and Close toggle a tween, and y = 0 counts as shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStage : UIBase {
	const string m_kBtStagePrefabPath = "UI/BtStage";

	int m_page;
	int m_firstPage;
	int m_lastPage;

	UIGrid m_gridStage = null;
	List<UIBtStage> m_btStageList;

	UIButton m_btLeft = null;
	UIButton m_btRight = null;

	UIPanel m_panelLocked = null;

	public override void Initialize () {
		m_firstPage = 1;
		// Ceiling division: with 100 stages and 20 per page, (100 + 19) / 20 = 5 pages.
		m_lastPage = (LogicConstants.kMaxStage + LogicConstants.kNumStageInPage - 1) / LogicConstants.kNumStageInPage;

		m_btLeft = transform.FindChild ("BtLeft").GetComponent<UIButton> ();
		m_btRight = transform.FindChild ("BtRight").GetComponent<UIButton> ();

		m_btStageList = new List<UIBtStage> ();

		m_gridStage = transform.FindChild ("GridStage").GetComponent<UIGrid> ();

		for (int i = 1; i <= LogicConstants.kNumStageInPage; ++i) {
			var prefab = Resources.Load<GameObject> (m_kBtStagePrefabPath);
			var go = Object.Instantiate (prefab);
			var btStage = go.GetComponent<UIBtStage> ();
			btStage.SetStage (i);

			btStage.transform.parent = m_gridStage.transform;
			btStage.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);

			m_btStageList.Add (btStage);
		}

		m_gridStage.repositionNow = true;

		m_panelLocked = transform.FindChild ("PanelLocked").GetComponent<UIPanel> ();

		// Page of the next unplayed stage, capped at the last page: with 20 per page, 100 stages
		// and 100 cleared, (101 + 19) / 20 = 6, and 6 * 20 > 100 drops it to 5.
		var initPage = (UserManager.Instance.LastClearStage () + 1 + LogicConstants.kNumStageInPage - 1) / LogicConstants.kNumStageInPage;
		if (initPage * LogicConstants.kNumStageInPage > LogicConstants.kMaxStage) {
			initPage--;
		}
		SetPage (initPage);

		m_isInitialized = true;
	}

	public void Open() {
		checkInitialize ();
		UpdateStatus ();
		// Toggle reverses the tween on each call, so Open and Close must alternate.
		GetComponent<UITweener> ().Toggle ();
	}

	public override void Close(){
		checkInitialize ();
		GetComponent<UITweener> ().Toggle ();
	}

	public override bool IsActive() {
		return 0.0f == transform.localPosition.y;
	}

	public void SetPage(int page) {
		int firstStage = LogicConstants.kNumStageInPage * (page - 1) + 1;
		int lastStage = LogicConstants.kNumStageInPage * page;
		m_panelLocked.gameObject.SetActive (LogicConstants.kFreeStage < firstStage);
		for (int i = firstStage; i <= lastStage; ++i) {
			// Maps a stage to slot 0..kNumStageInPage-1: on page 3 with 20 per page, stage 41 goes
			// to slot 0 and stage 60 to slot 19.
			var btStage = m_btStageList [i - LogicConstants.kNumStageInPage * (page - 1) - 1];
			btStage.SetStage (i);
		}

		m_page = page;
	}

	public void ClearBtStage() {
		foreach (var btStage in m_btStageList) {
			Destroy (btStage.gameObject);
		}

		m_btStageList.Clear ();
	}

	public void UpdateStatus() {
		checkInitialize ();

		// Overrides the lock panel set by SetPage: it shows on any page after the first unless
		// "stageunlock" is bought.
		m_panelLocked.gameObject.SetActive (1 < m_page && 
			false == PelbeLor.Library.Unity.TMonoSingleton<PelbeLor.Library.DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock"));

		foreach (var btStage in m_btStageList) {
			var btStageTransform = btStage.GetComponent<UIButton> ();
			// A stage is playable up to one past the last cleared stage, never beyond kMaxStage,
			// and past kFreeStage only if purchased; e.g. with 7 cleared, buttons 1 to 8 can be
			// enabled.
			btStageTransform.isEnabled =
				btStage.Stage <= UserManager.Instance.LastClearStage () + 1 && 
				btStage.Stage <= LogicConstants.kMaxStage &&
				(btStage.Stage <= LogicConstants.kFreeStage || 
					true == PelbeLor.Library.Unity.TMonoSingleton<PelbeLor.Library.DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock"));
		}

		m_btLeft.gameObject.SetActive (m_firstPage <= m_page - 1);
		m_btRight.gameObject.SetActive (m_lastPage >= m_page + 1);
	}

	public void OnClickBtBack() {
		Close ();
		UIManager.Instance.UITitle.Open ();
	}

	public void OnClickBtLeft() {
		SetPage (m_page - 1);
		UpdateStatus ();
	}

	public void OnClickBtRight() {
		SetPage (m_page + 1);
		UpdateStatus ();
	}

	public void OnClickUnlock() {
		PelbeLor.Library.Unity.TMonoSingleton<PelbeLor.Library.DRABEROPurchaseManager>.Instance.Purchase("stageunlock");
		Debug.Log("unlock");
	}

	public override bool OnBackPressed() {
		if (true == IsActive ()) {
			OnClickBtBack ();

			return true;
		}

		return false;
	}
}
