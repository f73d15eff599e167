/*
 * Removes or hides the GameObject this component is attached to.
 */
using UnityEngine;

public class AnimationFunction : MonoBehaviour {
	void Die() {
		Destroy (gameObject);
	}

	void Deactive() {
		gameObject.SetActive (false);
	}
}
