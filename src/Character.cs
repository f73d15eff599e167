/*
 * The player object. While it moves, it leaves Shadow copies behind every 0.1 s. On hitting a
 * "Block" trigger it fails the stage through GameManager, and on hitting a "FinishLine" trigger it
 * clears the stage. Both only happen during kGame.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	float m_updateTime = 0;
	GameObject m_lastShadow = null;
	float m_shadowTime = 0.1f;

	void Awake()
	{
		// Shrinks the trigger radius to 85% of its authored size.
		GetComponent<CircleCollider2D>().radius *= 0.85f;
	}

	// Update is called once per frame
	void Update () {
		m_updateTime += Time.deltaTime;

		// No new shadow is made while the character sits exactly on the last one. The timer keeps
		// running, so a shadow appears on the first frame it moves.
		if(null != m_lastShadow && transform.position == m_lastShadow.transform.position)
		{
			return;
		}

		if(m_updateTime > m_shadowTime)
		{
			m_updateTime = 0;
			m_lastShadow = Instantiate(Resources.Load<GameObject>("Character/Shadow"), transform.position, new Quaternion()) as GameObject;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(GameManager.Instance.GetState() != GameManager.State.kGame)
		{
			return;
		}

		if("Block" == col.tag)
		{
			GameManager.Instance.Failed();
		}
		else if("FinishLine" == col.tag)
		{
			GameManager.Instance.Clear();
		}
	}
}
