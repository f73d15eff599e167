/*
 * A trail copy left by Character. Over 0.75 s it fades and shrinks linearly toward zero while
 * scrolling down at GameManager's speed, then it destroys itself.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	float m_updateTime = 0;
	float m_liveTime = 0.75f;
	Color m_startColor;
	Vector3 m_startScale;

	void Awake()
	{
		m_startColor = GetComponent<SpriteRenderer>().color;
		m_startScale = transform.localScale;
	}

	// Update is called once per frame
	void Update () {
		m_updateTime += Time.deltaTime;
		// rate goes from 1 to 0 over m_liveTime. On the final frame it can dip slightly below zero
		// before Destroy.
		var rate = (m_liveTime - m_updateTime) / m_liveTime;

		GetComponent<SpriteRenderer>().color = new Color(m_startColor.r, m_startColor.g, m_startColor.b, m_startColor.a * rate);
		// The two-argument Vector3 sets z scale to 0.
		transform.localScale = new Vector3(m_startScale.x * rate, m_startScale.y * rate);
		
		var pos = transform.position;
		pos.y -= GameManager.Instance.GetSpeed();
		transform.position = pos;

		if(m_updateTime > m_liveTime)
		{
			Destroy(this.gameObject);
		}
	}
}
