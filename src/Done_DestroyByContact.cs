/*
 * Tracks health, reset to 100 on each enable so pooled reuse starts full; reaching zero, or a
 * DeSpawn call, spawns the explosion and returns the object to the pool.
 */
using UnityEngine;

public class Done_DestroyByContact : MonoBehaviour
{
	public GameObject explosion;
	public int scoreValue;

	private int Health = 100;

	private void OnEnable()
	{
		Health = 100;
	}

	void Start ()
	{

	}

	public void DecreaseHealth(int dammage)
	{
		Health -= dammage;
		if(Health <= 0)
		{
			SimplePool.Spawn (explosion, transform.position, transform.rotation);
			SimplePool.Despawn(this.gameObject);
		}
	}

	public void DeSpawn()
	{
		SimplePool.Spawn (explosion, transform.position, transform.rotation);
		SimplePool.Despawn(this.gameObject);
	}
}
