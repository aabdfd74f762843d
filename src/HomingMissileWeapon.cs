/*
 * Every 3.5 s while enabled, plays the missile sound and launches pooled missile pairs from the
 * first two fire points. Player.StatusUpdate 8 or 9 adds a second or third pair through Invoke,
 * 0.1 s apart. OnDisable cancels any pairs still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomingMissileWeapon : MonoBehaviour {

	public Transform[] FirePoints;
	public GameObject prefab_homingMissile;
	public float directPos = 0f;

	void OnEnable()
	{
		StartCoroutine(Shooting());
	}

	void OnDisable()
	{
		CancelInvoke();
		StopAllCoroutines();
	}

	void Shoot()
	{
		// The offset is raised before spawning and the loop resets it to 0, so the pairs in one
		// cycle sit 0.2, 0.4 and 0.6 below their fire points.
		directPos += 0.2f;
		SimplePool.Spawn(prefab_homingMissile, FirePoints[0].position - Vector3.up * directPos, FirePoints[0].rotation);
		SimplePool.Spawn(prefab_homingMissile, FirePoints[1].position - Vector3.up * directPos, FirePoints[1].rotation);
	}

	IEnumerator Shooting()
	{
		WaitForSeconds delay = new WaitForSeconds(3.5f);

		while (true)
		{
			SoundManager.Play (Tags.audio_missile);

			directPos = 0f;
			switch (Player.StatusUpdate)
			{
			case 7:
				Invoke("Shoot", 0f);
				break;
			case 8:
				Invoke("Shoot", 0f);
				Invoke("Shoot", 0.1f);
				break;
			case 9:
				Invoke("Shoot", 0f);
				Invoke("Shoot", 0.1f);
				Invoke("Shoot", 0.2f);
				break;
			default:
				Invoke("Shoot", 0);
				break;
			}
			yield return delay;
		}
	}
}
