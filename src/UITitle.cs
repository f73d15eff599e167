/*
 * Title screen: shows the sound-off marker from OptionManager, labels the game-service button per
 * platform, and moves the credit label once "stageunlock" is bought, both in Initialize and on
 * each Open. Its buttons open the stage, game-service and exit screens, toggle sound and restore
 * purchases.
 */
using UnityEngine;
using PelbeLor;
using PelbeLor.Library;
using PelbeLor.Library.Unity;

public class UITitle : UIBase {
	GameObject m_soundDisabled = null;

	public override void Initialize () {
		m_soundDisabled = transform.FindChild ("BtSound/Disabled").gameObject;
		m_soundDisabled.SetActive (!OptionManager.Instance.SoundEnable);

		// Any non-Android platform gets the Game Center label.
		transform.FindChild ("BtGameService/LbGameService").GetComponent<UILabel> ().text = Application.platform == RuntimePlatform.Android ? "Google Play" : "Game Center";

		if (TMonoSingleton<DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock")) {
			transform.FindChild ("LbCredit").localPosition = new Vector3 (0, -392.8f, 0);
		}

		m_isInitialized = true;
	}

	public void Open() {
		checkInitialize ();

		if (TMonoSingleton<DRABEROPurchaseManager>.Instance.IsPurchased("stageunlock")) {
			transform.FindChild ("LbCredit").localPosition = new Vector3 (0, -392.8f, 0);
		}

		GetComponent<UITweener> ().Toggle ();
	}

	public override void Close(){
		checkInitialize ();
		GetComponent<UITweener> ().Toggle ();
	}

	public override bool IsActive() {
		return 0.0f == transform.localPosition.y;
	}

	public void OnClickBtPlay() {
		// Closing the title and opening the stage screen swaps the two through their tweens.
		Close ();
		UIManager.Instance.UIStage.Open ();
	}

	public void OnClickBtGameService() {
		// The title stays open beneath the game-service screen.
		UIManager.Instance.UIGameService.Open ();
	}

	public void OnClickBtWatch() {
	}

	public override bool OnBackPressed() {
		if (true == IsActive ()) {
			// The title handles back by opening the exit dialog and reporting the press as
			// handled.
			UIManager.Instance.UIExit.Open ();

			return true;
		}

		return false;
	}

	public void OnClickBtSound() {
		OptionManager.Instance.ToggleSound (); 	
		m_soundDisabled.SetActive (!OptionManager.Instance.SoundEnable);
	}

	public void OnClickBtRestorePurchase() {
		PelbeLor.Library.Unity.TMonoSingleton<PelbeLor.Library.DRABEROPurchaseManager>.Instance.RestoreCompletedTransactions ();
	}
}
