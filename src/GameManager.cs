/*
 * Singleton that holds the play state, the current stage and the scroll speed, and runs the stage
 * loop. StartStage or Replay fades in, ready loads the stage prefab and opens UIGame while the
 * screen is covered, and play switches to kGame once the fade ends. Failed restarts the same stage
 * through a white fade, and Clear records progress and then shows UIClear. Holding a touch sets
 * m_isStop, and GetSpeed returns 0 while it is set.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using PelbeLor;
using PelbeLor.Library;
using PelbeLor.Library.Unity;

public class GameManager : TMonoSingleton<GameManager> {
	public enum State
	{
		kInvalid = 0,
		kIntro,
		kGame,
		kResult,
		kPause,
	}

	const float m_kDefaultSpeed = 0.05f;
	const string m_kStagePrefabPath = "Stage/Stage";
	const string m_kCharacterPrefabPath = "Character/Character";
	State m_state;
	/// <summary>
	/// True while a touch is held. GetSpeed reads it, and play resets it.
	/// </summary>
	bool m_isStop;
	GameObject m_stageObject;
	Character m_character;
	int m_currentStage = 0;
	float m_speed = 0.01f;
	
	// Update is called once per frame
	void Update () {
	}

	public override void Initialize()
	{
		m_state = State.kInvalid;

		// Routes touches on "BtTouch" to OnTouch. Touches are ignored outside kGame.
		TouchUtility.SetCallback("BtTouch", OnTouch, 0);

		// Only a successful "stageunlock" purchase refreshes the stage list and turns off ads.
		DRABEROPurchaseManager.Instance.AddPurchaseProductCallBackFunc("stageunlock", onPurchased);
	}

	void onPurchased(string productId, bool isSuccess)
	{
		if(!isSuccess)
		{
			return;
		}

		Debug.Log("on purchased");

		UIManager.Instance.UIStage.UpdateStatus();

		DRABEROAdManager.Instance.ActivateNoAds();
	}

	public State GetState()
	{
		return m_state;
	}

	public void ChangeState(State state)
	{
		m_state = state;
	}

	/// <summary>
	/// Outside kGame or while m_isStop is set, this returns 0, so Stage and Shadow stop scrolling.
	/// </summary>
	public float GetSpeed()
	{
		if(m_state != State.kGame)
		{
			return 0;
		}

		if(m_isStop)
		{
			return 0;
		}

		return m_speed;
	}

	public int GetCurrentStage()
	{
		return m_currentStage;
	}

	public bool IsStop()
	{
		return m_isStop;
	}

	/// <summary>
	/// A press stops scrolling and a release resumes it. Other phases leave m_isStop as it is.
	/// </summary>
	public void OnTouch(TouchPhase phase, Vector3 pos)
	{
		if(m_state != State.kGame)
		{
			return;
		}

		if(TouchPhase.Began == phase)
		{
			Debug.Log("Stop!");
			m_isStop = true;
		}
		else if (TouchPhase.Ended == phase)
		{
			Debug.Log("Go!");
			m_isStop = false;
		}
	}

	void ready()
	{
		// The prefab path ends with the stage number, so stage 3 loads "Stage/Stage3".
		m_stageObject = Instantiate(Resources.Load<GameObject>(m_kStagePrefabPath + m_currentStage));
		UIManager.Instance.UIGame.Open();
	}

	void play()
	{
		// The state becomes kGame only after the fade has uncovered the screen, so nothing moves
		// or collides while the level is hidden.
		ChangeState(State.kGame);
		m_speed = m_kDefaultSpeed;
		m_isStop = false;

		TouchManager.Instance.isTouchEnabled = true;
	}

	public void StartStage(int stage)
	{
		// Attempts
		if(stage > UserManager.Instance.LastClearStage())
		{
			// An attempt counts only on stages not cleared yet. For example, if the last cleared
			// stage is 4, starting 5 counts an attempt but starting 3 does not.
			UserManager.Instance.IncreaseAttempts();
		}

		playStage(stage);
	}

	void playStage(int stage)
	{
		// Fades in for 0.25 s, runs ready while the screen is covered, holds 1 s showing "Level
		// N", then fades out for 0.25 s and runs play. ready runs in a later frame, so
		// m_currentStage is already set by then.
		UIManager.Instance.UIFade.DoFadeInOut(new Color(252.0f / 255f, 246.0f / 255f, 234.0f / 255f), 0.25f, ready, 0.25f, play, 1.0f, "Level " + stage);
		m_currentStage = stage;
	}

	public void Restart()
	{
		// Uses a white fade with no hold and no message, and reloads the same stage at the
		// midpoint.
		UIManager.Instance.UIFade.DoFadeInOut(Color.white, 0.25f, restart, 0.25f, play, 0.0f, string.Empty);
	}

	void restart()
	{
		// Counts the retry with the same rule StartStage uses.
		if(m_currentStage > UserManager.Instance.LastClearStage())
		{
			UserManager.Instance.IncreaseAttempts();
		}

		ready();
	}

	public void Failed()
	{
		DRABEROAdManager.Instance.ShowAdMobInterstisial(false);
		Destroy(m_stageObject);
		SoundManager.Instance.PlayFx(SoundFxType.kFx4);

		// kResult stops Block1, Stage, Rotation and collisions until play runs again at the end of
		// the restart fade.
		ChangeState(State.kResult);
		Restart();
	}

	public void Clear()
	{
		UserManager.Instance.ClearStage(m_currentStage);
		SoundManager.Instance.PlayFx(SoundFxType.kFx2);

		ChangeState(State.kResult);

		// There is no out callback, so the state stays kResult and UIClear is left showing.
		UIManager.Instance.UIFade.DoFadeInOut(new Color(252.0f/255f, 246.0f/255f, 234.0f/255f), 0.25f, clear, 0.25f, null, 0f, string.Empty);
	}

	public void clear()
	{
		Destroy(m_stageObject);
		UIManager.Instance.UIGame.Close();
		UIManager.Instance.UIClear.Open();
	}

	public void PlayNextLevel()
	{
		// Without the purchase, any stage after kFreeStage opens the stage list at SetPage(2). For
		// example, finishing stage 25 leads to 26 > 25.
		if(!DRABEROPurchaseManager.Instance.IsPurchased("stageunlock") &&  m_currentStage + 1 > LogicConstants.kFreeStage)
		{
			UIManager.Instance.UIStage.SetPage(2);
			UIManager.Instance.UIStage.Open();
		}
		else if(m_currentStage + 1 > LogicConstants.kMaxStage)
		{
			// After the last stage, the stage list opens instead.
			UIManager.Instance.UIStage.Open();
		}
		else
		{
			// Counts an attempt when the next stage is past the last cleared, as from the list.
			StartStage(m_currentStage + 1);
		}
	}

	public void Replay()
	{
		playStage(m_currentStage);
	}

	public void Stop()
	{
		// During play or pause, this tears down the stage and returns to the list. From the result
		// screen, only UIClear is swapped for the list.
		if(m_state != State.kResult)
		{
			Destroy(m_stageObject);
			ChangeState(State.kResult);
			UIManager.Instance.UIGame.Close();
			UIManager.Instance.UIStage.Open();
		}
		else
		{
			UIManager.Instance.UIClear.Close();
			UIManager.Instance.UIStage.Open();
		}
	}

	public void Pause()
	{
		// Pausing on the way to the result keeps kResult, so Resume does not return to play.
		if(m_state != State.kResult)
		{
			ChangeState(State.kPause);
		}
		UIManager.Instance.UIPause.Open();
	}

	public void Resume()
	{
		// If the pause was entered from kResult, the state stays kResult, so play does not
		// restart.
		if(m_state != State.kResult)
		{
			ChangeState(State.kGame);
		}
	}
}
