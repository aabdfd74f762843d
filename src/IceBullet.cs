/*
 * Moves a pooled bullet against its right axis at a fixed speed, can steer it toward the target
 * IceWeapon last found, and applies damage on its first qualifying hit. OnEnable resets its state
 * and schedules resetRotation 0.2 s later; if IceWeapon reports a target at that moment, Homing
 * turns the body for about one second before the spin stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceBullet : MonoBehaviour {

	private Rigidbody2D myRigid;
	private Transform target = null;
	private float timeHoming = 1.0f;
	private bool bDirectTarget;
	private bool firsttrigger;

	public GameObject EffectExplore;
	private float moveSpeed = -9f;
	private float rotateSpeed = 1000f;
	[HideInInspector] public int Damage = 20;
	public int levelBonus;

	Transform m_transform;

	void Awake ()
	{
		// Kept across scene loads, and Awake runs only once per object, so per-spawn state is
		// reset in OnEnable instead.
		DontDestroyOnLoad(gameObject);

		m_transform = transform;
		myRigid = GetComponent<Rigidbody2D>();
	}

	void OnEnable ()
	{
		// Computed on every spawn, so a bullet kept from an earlier level hits with the ship selected now.
		Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower + levelBonus;
		rotateSpeed = 1000f;
		// A bullet despawned while homing starts straight again.
		myRigid.angularVelocity = 0f;
		firsttrigger = true;
		timeHoming = 1.0f;
		bDirectTarget = false;
		Invoke("resetRotation", 0.2f);
		myRigid.velocity = m_transform.right * moveSpeed;
	}

	void OnDisable()
	{
		StopAllCoroutines();
		CancelInvoke();
	}

	//Active per frame.
	void Update () 
	{
		// Reapplied every frame so the velocity follows the heading as Homing turns the body; the
		// negative speed moves the bullet against transform.right.
		myRigid.velocity = m_transform.right * moveSpeed;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		// firsttrigger limits each spawn to one hit even if more trigger events reach it;
		// chicken-tagged colliders get only the explosion, with no damage call.
		if ((other.CompareTag (Tags.chicken) == true) && firsttrigger)
		{
			firsttrigger = false;
			SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);
			SimplePool.Despawn(this.gameObject);
		}
		else if ((other.CompareTag (Tags.Enemy) == true) && firsttrigger)
		{
			firsttrigger = false;
			// Enemy-tagged colliders must carry a MediumEnemyManager, and Boss-tagged ones a
			// HealthBossManager, or the lookup returns null and the damage call throws.
			MediumEnemyManager enemy = (MediumEnemyManager)other.GetComponent(typeof(MediumEnemyManager));
			enemy.DecreaseHealth(Damage);

			//Effect Explorement
			SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);
			SimplePool.Despawn(this.gameObject);
		}
		else if ((other.CompareTag (Tags.Boss) == true) && firsttrigger)
		{
			firsttrigger = false;
			HealthBossManager enemy = (HealthBossManager)other.GetComponent(typeof(HealthBossManager));
			enemy.DecreaseHealthBoss(Damage);

			//Effect Explorement
			SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);
			SimplePool.Despawn(this.gameObject);
		}
	}

	public void resetRotation()
	{
		target = IceWeapon._target;

		if (IceWeapon.bDirection == true)
			beginHoming();
	}

	public void beginHoming()
	{
		bDirectTarget = true;
		StartCoroutine(Homing());
	} 

	IEnumerator Homing()
	{
		while (true)
		{
			if (target != null)
			{
				Vector2 point2Target = (Vector2)target.position - (Vector2)this.transform.position;
				point2Target.Normalize();


				// The z of the cross product is the signed turn toward the target: zero when
				// aligned, with the sign picking the side, and rotateSpeed scales it into degrees
				// per second of spin.
				float rotateAmount = Vector3.Cross(point2Target, transform.right).z;
				myRigid.angularVelocity = rotateSpeed * rotateAmount;
			}
			else
			{
				// The target is gone, so the bullet stops turning and flies on straight.
				myRigid.angularVelocity = 0f;
			}

			timeHoming -= Time.deltaTime;
			// After about one second rotateSpeed drops to 0, so every later pass sets zero spin
			// and the bullet keeps its last heading.
			if (timeHoming < 0)
				rotateSpeed = 0;

			yield return null;
		}
	}
}
