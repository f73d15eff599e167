/*
 * Full-screen fade overlay run by Update as a state machine: kFadeIn, then kHold, then kFadeOut,
 * then kIdle. inCallback fires when the screen is fully covered and outCallback when it is
 * uncovered again. While not idle it counts as active, so OnBackPressed swallows the back key. Its
 * depth of 5 is the highest shown.
 */
using UnityEngine;
using PelbeLor;

public class UIFade : UIBase {
	public enum State
	{
		kInvalid,
		kIdle,
		kFadeIn,
		kFadeOut,
		kHold
	}

	State m_state = State.kIdle;
	UI2DSprite m_fade;
	float m_inTime;
	VoidCallback m_inCallback;
	float m_outTime;
	VoidCallback m_outCallback;
	float m_updateTime;
	UILabel m_lbMessage;
	
	float m_holdTime = 0f;

	public override void Close()
	{

	}
	
	public override bool OnBackPressed()
	{
		if(IsActive())
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Activity follows the fade state rather than the GameObject.
	/// </summary>
	public override bool IsActive()
	{
		return m_state != State.kIdle;
	}
	
	public override int GetDepth()
	{
		return 5;
	}

	public override void Initialize()
	{
		m_state = State.kIdle;
		m_fade = transform.FindChild("Fade").GetComponent<UI2DSprite>();
		m_lbMessage = transform.FindChild("Fade/LbMessage").GetComponent<UILabel>();
		m_isInitialized = true;
	}

	/// <summary>
	/// Calling this mid-fade replaces the pending callbacks, so the old ones never run, and
	/// restarts the fade from alpha 0.
	/// </summary>
	public void DoFadeInOut(Color fadeColor, float inTime, VoidCallback inCallback, float outTime, VoidCallback outCallback, float holdTime = 0f, string message = "")
	{
		if(!m_isInitialized)
		{
			Initialize();
		}

		m_inTime = inTime;
		m_inCallback = inCallback;
		m_outTime = outTime;
		m_outCallback = outCallback;
		m_holdTime = holdTime;
		m_lbMessage.text = message;
		m_fade.color = fadeColor;
		changeState(State.kFadeIn);
	}
	
	/// <summary>
	/// Each entry resets the timer and sets the starting alpha. Entering kIdle hides the overlay.
	/// </summary>
	void changeState(State state)
	{
		switch(state)
		{
		case State.kFadeIn:
			this.gameObject.SetActive(true);
			m_fade.alpha = 0;
			m_updateTime = 0;
			break;
			
		case State.kHold:
			m_updateTime = 0;
			break;
			
		case State.kFadeOut:
			m_fade.alpha = 1;
			m_updateTime = 0;
			break;
			
		case State.kIdle:
			this.gameObject.SetActive(false);
			break;
		}
		
		m_state = state;
	}
	
	void Update()
	{
		switch(m_state)
		{
		case State.kFadeIn:	
			m_updateTime += Time.deltaTime;
			// Alpha rises from 0 to 1. For example, with inTime 0.25 at 0.1 s, alpha is 1 −
			// 0.15/0.25 = 0.4.
			m_fade.alpha = 1f - (m_inTime - m_updateTime) / m_inTime;
			
			if(m_updateTime > m_inTime)
			{
				if(null != m_inCallback)
				{
					// GameManager loads or tears down the stage here, while the screen is fully
					// covered.
					m_inCallback();
				}
				
				changeState(State.kHold);
			}
			break;
			
		case State.kHold:			
			m_updateTime += Time.deltaTime;

			// A holdTime of 0 ends the hold on the next frame.
			if(m_updateTime > m_holdTime)
			{
				changeState(State.kFadeOut);
			}
			break;
			
		case State.kFadeOut:
			m_updateTime += Time.deltaTime;
			// Alpha falls from 1 to 0 over m_outTime.
			m_fade.alpha = (m_outTime - m_updateTime) / m_outTime;
			
			if(m_updateTime > m_outTime)
			{
				if(null != m_outCallback)
				{
					// Runs before the overlay hides. GameManager.play starts the game here.
					m_outCallback();
				}
				
				changeState(State.kIdle);
			}
			break;
		}
	}
}
