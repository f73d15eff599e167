/*
 * Moves a block sideways by m_speedX world units per frame while the game is in kGame, and bounces
 * it off the screen edge it is heading toward. The sign of m_speedX gives the direction, and it is
 * flipped when the block reaches an edge.
 */
using UnityEngine;

public class Block1 : MonoBehaviour {
	const float m_targetHeight = 1136f;
	const float m_targetWidth = 640f;
	public float m_speedX = 0.05f;

	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.GetState() != GameManager.State.kGame)
		{
			return;
		}

		var originWidth = Screen.width;
		var pos = transform.position;

		var vec = m_speedX > 0?1:-1;

		pos.x += m_speedX;

		// The texture's pixel width times the x scale, divided by 100 to get the world width used
		// below.
		var blockWidth = GetWidth() / 100f;

		var scrPos = new Vector3(Screen.width * (vec == 1?1:0) + (Screen.width - originWidth) * (vec == 1?-0.5f:0.5f), 0);
		scrPos.z = -Camera.main.transform.position.z;
		var worldPos = Camera.main.ScreenToWorldPoint(scrPos);
		// Pulls the limit inward by half the block's width, so the block's outer edge stops at the
		// screen edge rather than its center.
		worldPos.x += blockWidth / 2f * -vec;

		// Once the block has passed the limit, it is clamped to the limit and reversed, so it
		// never ends a frame off screen.
		if((vec == 1 && worldPos.x < pos.x) || (vec == -1 && worldPos.x > pos.x))
		{
			pos.x = worldPos.x;
			m_speedX = -m_speedX;
		}

		transform.position = pos;
	}

	public float GetWidth()
	{
		return transform.localScale.x * GetComponent<SpriteRenderer>().sprite.texture.width;
	}
}
