/*
 * Randomly flickers the ray's animation by toggling the animator's "noise1" and "noise2" bools in
 * an endless coroutine started on each enable.
 */
using UnityEngine;
using System.Collections;

public class GreenRayControl : MonoBehaviour {

	private Animator _animator;
	// Use this for initialization
	void Start () {
		_animator = GetComponent<Animator> ();
	}
	
	void OnEnable () {
		StartCoroutine (RayNoise());
	}

	IEnumerator RayNoise (){
		while (true) {
			// Waits 2 or 3 whole seconds, because the integer Range excludes 4. Then it holds one
			// noise state for 0.7 to 1.4 s, from 7..14 divided by 10, before clearing both.
			yield return new WaitForSeconds (Random.Range (2, 4));
			if (Random.Range (0, 2) == 0) {
				_animator.SetBool ("noise1", true);
				_animator.SetBool ("noise2", false);
				yield return new WaitForSeconds ((Random.Range (7, 15) / 10.0f));
			} else {
				_animator.SetBool ("noise1", false);
				_animator.SetBool ("noise2", true);
				yield return new WaitForSeconds ((Random.Range (7, 15) / 10.0f));
			}
			_animator.SetBool ("noise1", false);
			_animator.SetBool ("noise2", false);
			yield return null;
		}
	}
}
