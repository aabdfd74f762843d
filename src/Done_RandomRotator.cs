/*
 * Gives the Rigidbody one random spin, of magnitude at most tumble.
 */
using UnityEngine;

public class Done_RandomRotator : MonoBehaviour {
	public float tumble;

	// Use this for initialization
	void Start () {
		GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;
	}
}
