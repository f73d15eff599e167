/*
 * Singleton that gathers the UI panels under "UI Root", exposes each one through a read-only
 * property, and routes back-button and app-pause events. Initialize finds panels by child name,
 * keeps them in a list sorted by depth, and registers both handlers with SystemManager, so
 * SystemManager must already exist. Back presses go to the panels from the highest depth down.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor;

public class UIManager : PelbeLor.Library.Unity.TMonoSingleton<UIManager> {
	UITitle m_uiTitle = null;
	public UITitle UITitle {
		get {
			return m_uiTitle;
		}
	}

	UIStage m_uiStage = null;
	public UIStage UIStage {
		get {
			return m_uiStage;
		}
	}

	UIFade m_uiFade = null;
	public UIFade UIFade {
		get {
			return m_uiFade;
		}
	}

	UIGame m_uiGame = null;
	public UIGame UIGame {
		get {
			return m_uiGame;
		}
	}

	UIPause m_uiPause = null;
	public UIPause UIPause {
		get {
			return m_uiPause;
		}
	}

	UIExit m_uiExit = null;
	public UIExit UIExit {
		get {
			return m_uiExit;
		}
	}

	UIGameService m_uiGameService = null;
	public UIGameService UIGameService {
		get {
			return m_uiGameService;
		}
	}

	UIClear m_uiClear = null;
	public UIClear UIClear {
		get {
			return m_uiClear;
		}
	}

	Transform m_uiRoot = null;

	List<IUI> m_uiList = null;
	Object m_backPressedLock;

	public override void Initialize() {
		m_uiList = new List<IUI>();

		// Find and FindChild return null for a missing name, so the next access throws; the scene
		// must contain every child named here.
		m_uiRoot = GameObject.Find ("UI Root").transform;

		var uiTransform = m_uiRoot.FindChild ("UITitle");
		m_uiTitle = uiTransform.GetComponent<UITitle> ();
		// Only the title is initialized here; UIStage and UIPause call checkInitialize in their
		// Open.
		m_uiTitle.Initialize ();
		m_uiList.Add (m_uiTitle);

		m_uiStage = m_uiRoot.FindChild ("UIStage").GetComponent<UIStage> ();
		m_uiList.Add (m_uiStage);
		m_uiFade = m_uiRoot.FindChild ("UIFade").GetComponent<UIFade> ();
		m_uiList.Add (m_uiFade);
		m_uiGame = m_uiRoot.FindChild ("UIGame").GetComponent<UIGame> ();
		m_uiList.Add (m_uiGame);
		m_uiPause = m_uiRoot.FindChild ("UIPause").GetComponent<UIPause> ();
		m_uiList.Add (m_uiPause);
		m_uiExit = m_uiRoot.FindChild ("UIExit").GetComponent<UIExit> ();
		m_uiList.Add (m_uiExit);
		m_uiGameService = m_uiRoot.FindChild ("UIGameService").GetComponent<UIGameService> ();
		m_uiList.Add (m_uiGameService);
		m_uiClear = m_uiRoot.FindChild ("UIClear").GetComponent<UIClear> ();
		m_uiList.Add (m_uiClear);

		// Sorts by descending depth, because y - x is positive when y is deeper, so UIPause (depth
		// 2) comes before lower-depth panels. List.Sort is unstable, so panels of equal depth have
		// no set order.
		m_uiList.Sort ((IUI x, IUI y) => {
			return y.GetDepth() - x.GetDepth();
		});

		PelbeLor.SystemManager.Instance.SetOnBackPressCallback (OnBackPressed);
		PelbeLor.SystemManager.Instance.SetOnApplicationPauseCallback(OnApplicationPauseCallback);
	}

	public void OnBackPressed() {
		foreach (var ui in m_uiList) {
			if (true == ui.OnBackPressed ()) {
				return;
			}
		}

		// No panel handled the press, so the exit dialog opens.
		m_uiExit.Open ();

	}

	public void OnApplicationPauseCallback(bool pauseStatus) {
		// pauseStatus is not read: any pause callback during kGame pauses the game.
		if (GameManager.State.kGame == GameManager.Instance.GetState()) {
			GameManager.Instance.Pause ();
		}
	}
}
