/*
 * Hides its own GameObject when InActive is called.
 */
using UnityEngine;

public class CanvasPlayerController : MonoBehaviour {
	public void InActive() {
		this.gameObject.SetActive (false);
	}
}
