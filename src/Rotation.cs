/*
 * During kGame, turns the object about z by RotationZ degrees per frame until RotationAngle is
 * covered. When Delay > 0, it then waits Delay seconds before the next turn. With IsReverse, the
 * direction flips after each turn.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	public int RotationZ = 3;
	public int RotationAngle = 180;
	public float Delay = 0f;
	public bool IsReverse = false;

	float m_updateTime = 0f;
	float m_delayTime = 0f;
	bool m_isDelay = false;
	int m_updateRotate = 0;
	bool m_isReverse = false;

	// Use this for initialization
	void Start () {
		m_isDelay = false;
		SetRotation();
		m_isReverse = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.GetState() != GameManager.State.kGame)
		{
			return;
		}

		if(m_isDelay)
		{
			if(m_updateTime < m_delayTime)
			{
				m_updateTime += Time.deltaTime;
			}
			else
			{
				SetRotation();
			}
		}
		else
		{
			// Counts in frames, not time. For example, RotationZ 3 and angle 180 take 60 frames.
			// An angle that is not a multiple of the step overshoots on the last step.
			if(m_updateRotate < Mathf.Abs(RotationAngle))
			{
				transform.Rotate(new Vector3(0, 0, RotationZ * (m_isReverse ? -1 : 1)));
				m_updateRotate += Mathf.Abs(RotationZ);
			}
			else
			{
				SetRotation();

				if(IsReverse)
				{
					// The flip happens when a turn ends, before any delay.
					m_isReverse = !m_isReverse;
				}
			}
		}
	}

	/// <summary>
	/// Resets the counters. With Delay &gt; 0, each call toggles between the waiting and turning
	/// phases. With Delay 0 the object stays turning and restarts at once.
	/// </summary>
	void SetRotation()
	{
		m_updateTime = 0f;
		m_updateRotate = 0;

		if(0f < Delay)
		{
			if(!m_isDelay)
			{
				m_delayTime = Delay;
			}
			m_isDelay = !m_isDelay;
		}
	}
}
