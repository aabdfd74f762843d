/*
 * Drives two independent weapons on one enemy. OnEnable starts two endless coroutines, one for
 * bullet1 and one for bullet2. Every shot fires from both points of a pair through Fire, which
 * plays that point's cached particles and takes the bullet from SimplePool.
 */
using UnityEngine;
using System.Collections;

public class Bunker2FController : MonoBehaviour
{
	public GameObject bullet1, bullet2;
	public Transform[] fire_point1s, fire_point2s;
	ParticleSystem[] part1s = new ParticleSystem[2], part2s = new ParticleSystem[2];

	void Awake()
	{
		// Only indices 0 and 1 are read, so each fire point array needs at least two entries, each
		// with a ParticleSystem.
		for(int a = 0; a < 2; a++)
		{
			part1s [a] = fire_point1s [a].GetComponent<ParticleSystem> ();
			part2s [a] = fire_point2s [a].GetComponent<ParticleSystem> ();
		}
	}

	void OnEnable()
	{
		StartCoroutine (threadFire1 ());
		StartCoroutine (threadFire2 ());
	}

	IEnumerator threadFire1()
	{
		// One cycle is three bursts of 6 pairs 0.2 s apart (1.2 s each), with 0.8 s pauses between
		// bursts, then 3 s, about 8.2 s in all.
		WaitForSeconds delay1 = new WaitForSeconds (3);
		WaitForSeconds delay2 = new WaitForSeconds (0.8f);
		WaitForSeconds delay3 = new WaitForSeconds (0.2f);

		while (true) 
		{
			for(int i = 0; i < 6; i++)
			{
				SoundManager.instance.PlayEnemyShot3 ();
				Fire (bullet1, fire_point1s [0].position, part1s [0]);
				Fire (bullet1, fire_point1s [1].position, part1s [1]);
				yield return delay3;
			}
	
			yield return delay2;

			for(int i = 0; i < 6; i++)
			{
				SoundManager.instance.PlayEnemyShot3 ();
				Fire (bullet1, fire_point1s [0].position, part1s [0]);
				Fire (bullet1, fire_point1s [1].position, part1s [1]);
				yield return delay3;
			}
			
			yield return delay2;

			for(int i = 0; i < 6; i++)
			{
				SoundManager.instance.PlayEnemyShot3 ();
				Fire (bullet1, fire_point1s [0].position, part1s [0]);
				Fire (bullet1, fire_point1s [1].position, part1s [1]);
				yield return delay3;
			}

			yield return delay1;
		}
	}

	void Fire(GameObject prefab, Vector3 pos, ParticleSystem part)
	{
		part.Play ();
		SimplePool.Spawn (prefab, pos, Quaternion.identity);
	}

	IEnumerator threadFire2()
	{
		WaitForSeconds delay1 = new WaitForSeconds (3);
		// Three pairs 0.5 s apart, then a 3 s rest, for a 4.5 s cycle.
		WaitForSeconds delay2 = new WaitForSeconds (0.5f);

		while (true) 
		{
			for(int i = 0; i < 3; i++)
			{
				SoundManager.instance.PlayEnemyShot5 ();
				Fire (bullet2, fire_point2s [0].position, part2s [0]);
				Fire (bullet2, fire_point2s [1].position, part2s [1]);
				yield return delay2;
			}
			yield return delay1;
		}
	}
}
