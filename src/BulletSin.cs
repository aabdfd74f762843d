/*
 * Moves a pooled player bullet upward with a short sideways sine wobble. It deals one hit of
 * Damage to the first collider tagged chicken, Enemy or Boss that it touches, then returns to
 * SimplePool on that hit or after 1.5 real seconds. OnEnable resets all per-shot state, so each
 * reuse starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BulletSin : MonoBehaviour {
	Transform m_transform;
	float angle = 0;
	float deltaangle;
	float deltay = 0.2F;
	float amplitude = 0.15F;
	float timeMoveSinOrbit;
	Rigidbody2D _rigibody;
	public float VerticalSpeed =10;
	public int levelBonus = 0;
	bool firsttrigger;
	[HideInInspector]
	public int Damage= 20;
	public GameObject EffectExplore;
	TrailRenderer _trail;
	void Awake () {
		  DontDestroyOnLoad(gameObject);
		m_transform = transform;
        _rigibody = GetComponent<Rigidbody2D>();
		_trail = GetComponent<TrailRenderer>();
		
	}
	void OnEnable()
	{
		// Set on every spawn, so a bullet kept from an earlier level hits with the ship selected now.
		Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower+ levelBonus;
		firsttrigger = true;
		// Integer Range excludes its max, so the start phase is 0–359 degrees and the step is
		// 18–31 degrees per physics tick.
		angle = 	Random.Range(0,360);
		deltaangle = 	Random.Range(18,32);
		timeMoveSinOrbit = 0.6F;
		deltay  =  Random.Range(15,20)/100f;
		// Dividing by timeScale keeps distance per real second near VerticalSpeed, which matches
		// the realtime lifetime. At timeScale 0.5 the velocity doubles.
		_rigibody.velocity  = m_transform.up * (VerticalSpeed/Time.timeScale) ;
		
		StartCoroutine(LifeTime(1.5f));			
		StartCoroutine(enableTrail());
	}
	IEnumerator enableTrail() {
        yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
        _trail.time = 0.15f;
    }
	void OnDisable(){
		// The trail is zeroed when the bullet returns to the pool and restored two frames after
		// reuse, so it does not streak between the old and new positions.
		_trail.time = 0f;
	}
	void FixedUpdate () {
		
        
		// The wobble lasts 0.6 s, which is 30 ticks with a 0.02 s step. Translate works in local
		// space, so the sway is across the bullet's own heading.
		if(timeMoveSinOrbit > 0){
		timeMoveSinOrbit-=Time.deltaTime;
		angle += deltaangle; 
        m_transform.Translate(new Vector3( amplitude * Mathf.Sin(angle * Mathf.Deg2Rad), 0,0)); 

		}
	

		
	}
	IEnumerator LifeTime(float time){
		 yield return new WaitForSecondsRealtime(time);
		SimplePool.Despawn(gameObject);
		yield return null;
	}
    void OnTriggerEnter2D(Collider2D other) {

		// firsttrigger allows one hit, even when several colliders overlap before the despawn
		// takes effect.
		if (other.CompareTag(Tags.chicken) && firsttrigger) {
			
			firsttrigger = false;
			other.GetComponent<Enemy>().DecreaseHealth(Damage);
			SimplePool.Spawn(EffectExplore,m_transform.position, Quaternion.identity);
			SimplePool.Despawn(gameObject);
		}
		if(other.CompareTag(Tags.Enemy) && firsttrigger) {

		firsttrigger = false;
			
			MediumEnemyManager enemy = other.GetComponent<MediumEnemyManager>();
			enemy.DecreaseHealth(Damage);
			SimplePool.Spawn(EffectExplore,m_transform.position, Quaternion.identity);
			SimplePool.Despawn(gameObject);
		}
		if(other.CompareTag(Tags.Boss)  && firsttrigger) {

			firsttrigger = false;
			
			HealthBossManager enemy = other.GetComponent<HealthBossManager>();
			enemy.DecreaseHealthBoss(Damage);
			SimplePool.Spawn(EffectExplore,m_transform.position, Quaternion.identity);
			SimplePool.Despawn(gameObject);
		}
	}
   
}
