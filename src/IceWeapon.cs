/*
 * Fires this weapon's spread volleys and scans for a target that its bullets can home on. Each
 * frame, Update casts a ray from the weapon toward the point at its own x and y 10 and writes the
 * hit transform and a found flag to static fields that IceBullet reads. Enabling starts a firing
 * loop that waits a ship-speed interval between volleys, or fires with value 9 every 0.05 s under
 * super power. Shoot spawns the effect and dispatches to a pattern that spawns every bullet at the
 * weapon with a random z rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceWeapon : MonoBehaviour {

	/// <summary>
	/// Only colliders on layers in this mask can be hit, so the mask decides what counts as a
	/// homing target.
	/// </summary>
	public LayerMask WhatToHit;
	/// <summary>
	/// Static, so every IceWeapon instance and every bullet share one target; with several weapons
	/// enabled, the last Update to run wins.
	/// </summary>
	public static Transform _target = null;
	public static bool bDirection = false;
	/// <summary>
	/// Effect spawned at the world origin once per volley.
	/// </summary>
	public GameObject Shoot2;
	/// <summary>
	/// Overwritten from the ship's speed when the firing loop starts.
	/// </summary>
	private float interval = 0.2f;
	/// <summary>
	/// Patterns index up to 2, so three entries are needed before Update8 or Update9 fires.
	/// </summary>
	public List<GameObject> bulletprefab = new List<GameObject>();
	Transform m_transform;

	void Awake ()
	{
		m_transform = transform;
	}

	void OnEnable()
	{
		StartCoroutine(threadShoot());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void Update()
	{
		// Aiming at y 10 sends the ray straight up from below that height and straight down from
		// above it; the 100-unit length limits how far it searches.
		Vector2 point = new Vector2(transform.position.x, 10);
		RaycastHit2D hit = Physics2D.Raycast(transform.position, point - (Vector2)transform.position, 100f, WhatToHit);
		if (hit.collider != null)
		{
			bDirection = true;
			_target = hit.collider.transform;
		}
		else
		{
			// A miss clears the flag but leaves _target holding the last hit, so bullets still
			// copy that transform but start homing only when the flag is true.
			bDirection = false;
		}
	}

	IEnumerator threadShoot()
	{
		// Ship speed must be above zero; for example, a speed of 4 gives 0.25 s between volleys.
		// The delay is cached, so later speed changes need a re-enable.
		interval = 1.0f/ShipManager.CollectionShip[ShipManager.SelectedShip].Speed;
		WaitForSeconds delay = new WaitForSeconds(interval);

		while (true)
		{
			// The flag is read on each pass: value 9 every 0.05 s while it is set, otherwise
			// Player.StatusUpdate at the ship-speed pace.
			if (Player.bSupperPower == false) {
				Shoot(Player.StatusUpdate);

				yield return delay;
			} else {
				Shoot(9);
				
				yield return new WaitForSeconds(0.05f);
			}
		}
	}

	void Shoot(int value)
	{
		//Shoot Effect
		SimplePool.Spawn (Shoot2, Vector3.zero, Quaternion.identity);
		// Values with no matching ShootState case spawn only the effect.
		switch (value)
		{
		case (int)ShootState.Nomal:
			Normal (m_transform.position);
			break;
		case (int)ShootState.Update1:
			Update1 (m_transform.position);
			break;
		case (int)ShootState.Update2:
			Update2 (m_transform.position);
			break;
		case (int)ShootState.Update3:
			Update3 (m_transform.position);
			break;
		case (int)ShootState.Update4:
			Update4 (m_transform.position);
			break;
		case (int)ShootState.Update5:
			Update5 (m_transform.position);
			break;
		case (int)ShootState.Update6:
			Update6 (m_transform.position);
			break;
		case (int)ShootState.Update7:
			Update7 (m_transform.position);
			break;
		case (int)ShootState.Update8:
			Update8 (m_transform.position);
			break;
		case (int)ShootState.Update9:
			Update9 (m_transform.position);
			break;
		case (int)ShootState.Update10:
			Update10 (m_transform.position);
			break;
		}
	}

	//Implement Effect Shoot.
	public void Normal(Vector3 playerpostion)
	{
		// Random.Range with int arguments excludes the maximum, so this gives a whole-degree angle
		// from -100 to -81; for example, -93 gives a right axis of about (-0.05, -1.00), which a
		// bullet moving against its right axis, as IceBullet does, turns into a heading just right
		// of straight up.
		float i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update1(Vector3 playerpostion)
	{
		// The narrow-spread levels differ only in count: Normal through Update3 fire 2, 3, 4 and 5
		// bullets, and Update4 fires the same five as Update3.
		float i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update2(Vector3 playerpostion)
	{
		float i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update3(Vector3 playerpostion)
	{
		float i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update4(Vector3 playerpostion)
	{
		float i;

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update5(Vector3 playerpostion)
	{
		float i;

		// From here the range widens to -110 to -71, about 20 degrees either side of -90 instead
		// of 10.
		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update6(Vector3 playerpostion)
	{
		float i;

		i = Random.Range (-110, -70);
		// Update6 to Update9 each fire six bullets and move up the prefab list three at a time:
		// three on index 1 plus three on 0, then six on 1, then three on 1 plus three on 2, then
		// six on 2.
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [0], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update7(Vector3 playerpostion)
	{
		float i;

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update8(Vector3 playerpostion)
	{
		float i;

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update9(Vector3 playerpostion)
	{
		float i;

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-110, -70);
		SimplePool.Spawn (bulletprefab [2], playerpostion, Quaternion.Euler(0, 0, i));
	}

	public void Update10(Vector3 playerpostion)
	{
		// Update10 returns to the narrow -100 to -81 range and to four bullets, all on index 1, so
		// it fires fewer and lower-index bullets than Update9.
		float i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));

		i = Random.Range (-100, -80);
		SimplePool.Spawn (bulletprefab [1], playerpostion, Quaternion.Euler(0, 0, i));
	}

}
