using UnityEngine;

public class Done_Mover : MonoBehaviour
{
	public float speed;

	private void OnEnable() {
		// Integer overload excludes the max, so speed is -5, -4 or -3.
		speed = Random.Range (-5, -2);
		// Set on every spawn, so a reused object takes its new speed and facing.
		GetComponent<Rigidbody>().velocity = transform.up * speed;
	}

	private void OnDisable() {
		CancelInvoke ();
	}

	void DeSpawn() {
		SimplePool.Despawn(this.gameObject);
	}
}
