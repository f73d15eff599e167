using UnityEngine;

public class Stage : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(GameManager.Instance.GetState() != GameManager.State.kGame)
		{
			return;
		}

		var pos = transform.position;
		// The stage scrolls down by GetSpeed each frame, which is zero while the player holds.
		pos.y -= GameManager.Instance.GetSpeed();
		transform.position = pos;
	}
}
