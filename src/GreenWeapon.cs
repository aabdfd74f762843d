/*
 * Fires this weapon's bullet volleys on a timer while the component is enabled. Enabling starts
 * one coroutine that sets the volley interval from the selected ship's speed and then loops
 * forever. Each pass calls Shoot with Player.StatusUpdate or, while the super-power flag is set,
 * with a fixed 9 at a faster 0.05 s pace. Shoot spawns the shot effect and dispatches to one
 * pattern method, which spawns pooled bullet prefabs at fixed offsets from this object's position.
 * Disabling stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GreenWeapon : MonoBehaviour
{
	/// <summary>
	/// Pooled shot effect, spawned at the world origin once per volley rather than once per bullet.
	/// </summary>
	public GameObject _audioShoot;
	/// <summary>
	/// Only a working value: threadShoot overwrites it from the ship's speed before its first wait,
	/// so the 0.15 here never sets the pace.
	/// </summary>
	private float interval = 0.15f;
	/// <summary>
	/// The pattern methods index this list from 0 to 2, so three prefabs must be assigned before
	/// any pattern that uses index 2 fires; the list order decides which bullet type each level
	/// gets.
	/// </summary>
	public List<GameObject> bulletprefab = new List<GameObject>();

	void OnEnable()
	{
		// Each enable starts a fresh loop that rereads the ship speed, and OnDisable's
		// StopAllCoroutines keeps two loops from stacking.
		StartCoroutine(threadShoot());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator threadShoot()
	{
		// Reads the selected ship's speed, which must be above zero; a speed of 5 gives 0.2 s
		// between volleys.
		interval = 1.0f/ShipManager.CollectionShip[ShipManager.SelectedShip].Speed;
		// Built once per loop start and reused for every volley, so a change to the ship's speed
		// only takes effect after the component is disabled and enabled again.
		WaitForSeconds delay = new WaitForSeconds(interval);

		while (true)
		{
			// The flag is checked on each pass, so turning super power on or off takes effect only
			// after the current wait ends.
			if (Player.bSupperPower == false) {
				Shoot(Player.StatusUpdate);

				yield return delay;
			} else {
				Shoot(9);
				
				// Super-power volleys come 20 times a second whatever the ship's speed, using a
				// new wait object each time.
				yield return new WaitForSeconds(0.05f);
			}
		}
	}

	void Shoot(int value)
	{
		//Shoot Effect
		SimplePool.Spawn (_audioShoot, Vector3.zero, Quaternion.identity);
		// The value is matched against ShootState cast to int; a value with no matching case still
		// spawns the shot effect above but no bullets.
		switch (value)
		{
		case (int)ShootState.Nomal:
				Nomal (transform.position);
			break;
		case (int)ShootState.Update1:
			Update1 (transform.position);
			break;
		case (int)ShootState.Update2:
			Update2 (transform.position);
			break;
		case (int)ShootState.Update3:
			Update3 (transform.position);
			break;
		case (int)ShootState.Update4:
			Update4 (transform.position);
			break;
		case (int)ShootState.Update5:
			Update5 (transform.position);
			break;
		case (int)ShootState.Update6:
			Update6 (transform.position);
			break;
		case (int)ShootState.Update7:
			Update7 (transform.position);
			break;
		case (int)ShootState.Update8:
			Update8 (transform.position);
			break;
		case (int)ShootState.Update9:
			Update9 (transform.position);
			break;
		case (int)ShootState.Update10:
			Update10 (transform.position);
			break;
		}
	}

	public void Nomal(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, 0));
	}

	/// <summary>
	/// Offsets are world units from the weapon, and each x pair is mirrored so the pattern stays
	/// centred; here two bullets sit 0.3 apart at ±0.15.
	/// </summary>
	public void Update1(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(-0.15f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(0.15f, 0, 0), Quaternion.identity);
	}

	public void Update2(Vector3 playerpostion)
	{
		// This front layout carries through Update10: an outer pair at ±0.4 level with the weapon
		// and an inner pair at ±0.2 raised by 0.1.
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
	}

	public void Update3(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		// Update3 and Update4 differ from Update2 only in prefab: first the raised inner pair
		// moves to index 1, then the outer pair does too.
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
	}

	public void Update4(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
	}

	public void Update5(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
		// Adds a rear pair at ±0.5, 0.1 below the weapon, for six bullets; Update6 to Update10
		// keep this layout and change only the prefabs.
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(-0.5f, -0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [0], playerpostion + new Vector3(0.5f, -0.1f, 0), Quaternion.identity);
	}

	public void Update6(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.5f, -0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.5f, -0.1f, 0), Quaternion.identity);
	}

	public void Update7(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		// Only the raised inner pair moves to index 2 here; Update8 then moves all four front
		// bullets to index 2.
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.5f, -0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.5f, -0.1f, 0), Quaternion.identity);
	}

	public void Update8(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(-0.5f, -0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [1], playerpostion + new Vector3(0.5f, -0.1f, 0), Quaternion.identity);
	}

	public void Update9(Vector3 playerpostion)
	{
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.5f, -0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.5f, -0.1f, 0), Quaternion.identity);
	}

	public void Update10(Vector3 playerpostion)
	{
		// Spawns exactly what Update9 does, all six bullets on index 2, so the two top levels fire
		// the same volley.
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.2f, 0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(-0.5f, -0.1f, 0), Quaternion.identity);
		SimplePool.Spawn (bulletprefab [2], playerpostion + new Vector3(0.5f, -0.1f, 0), Quaternion.identity);
	}
}
