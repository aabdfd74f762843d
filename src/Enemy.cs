/*
 * Drives one pooled enemy: its movement along tweened paths, its random shots, the damage it takes
 * from player projectiles, and its drops and score on death. StartMoving runs the main orbit. Its
 * completion goes to RotateToDefault and then stopfly, or to DeSpawnGameobject. AdditionMoving1
 * through AdditionMoving5 chain further orbits, each tween's OnComplete starting the next, with
 * FlyRandom, RandomType2 or FlySymmetric as open-ended fallbacks. State is shared with
 * LevelManager through its spawn budgets and the stop and despawn reports. OnEnable and OnDisable
 * reset flags and kill tweens and coroutines so a despawned instance can be reused cleanly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
	/// <summary>
	/// Caches the transform and the tagged Player once; a pooled instance keeps these across every
	/// reuse.
	/// </summary>
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		this._transform = base.transform;
		this._player = GameObject.FindWithTag(Tags.player).GetComponent<Player>();
	}

	private void Start()
	{
		// RangeCamera holds the camera's half extents. For example, orthographic size 5 with
		// aspect 0.5625 gives y = 5 and x = 2.8125; the random flight paths clamp to these.
		this.RangeCamera.y = Camera.main.orthographicSize;
		this.RangeCamera.x = this.RangeCamera.y * Camera.main.aspect;
	}

	private void OnEnable()
	{
		// Detaches from any rotatePoint parent that threatRotateAroundPoint attached during a
		// previous life in the pool.
		base.transform.parent = null;
		if (this.Egg)
		{
			base.GetComponentInChildren<SpriteRenderer>().sprite = this.EggBreakSprite[0];
		}
		// These flags carry over from the previous spawn, so each one is reset before new movement
		// or damage is handled.
		this.isDead = false;
		this.movedone = false;
		this.nextPoint = 0;
		// Only plain enemies fire; special, meteor, shield and egg variants never start the
		// shooting loop.
		if (!this.SpecicalEnemy && !this.Meteor && !this.ShieldEnemy && !this.Egg)
		{
			base.StartCoroutine(this.SpawnBullet());
		}
		this._transform.rotation = Quaternion.Euler(0f, 0f, 0f);
	}

	/// <summary>
	/// From level 15 on, after a 0.1 s delay, copies the Damage of the BulletEnemy object onto each
	/// BulletEnemyv2 entry, so the random v2 bullets hit as hard as the basic one.
	/// </summary>
	private IEnumerator setNewBulletDame()
	{
		if (LevelManager.SelectedLevel >= 15)
		{
			yield return new WaitForSeconds(0.1f);
			float currentDamage = this.BulletEnemy.GetComponent<BulletEnemy>().Damage;
			for (int i = 0; i < this.BulletEnemyv2.Length; i++)
			{
				this.BulletEnemyv2[i].GetComponent<BulletEnemy>().Damage = currentDamage;
			}
		}
		yield break;
	}

	private void OnDisable()
	{
		// Stops path and rotate tweens and every coroutine, including the endless shooting and
		// rotation loops, so a despawned enemy neither moves nor fires while pooled.
		this._transform.DOKill(false);
		base.transform.DOKill(false);
		base.StopAllCoroutines();
	}

	public void DecreaseHealth(float damage)
	{
		// The damage is truncated toward zero before subtraction, so a hit of 2.9 removes 2
		// health.
		this.Health -= (int)damage;
		// The egg's crack stages follow startHealth. With startHealth 30, health below 20 shows
		// sprite 1 and below 10 shows sprite 2; the second check runs after the first, so it wins
		// once both hold.
		if (this.Egg && this.Health < this.startHealth * 2 / 3f)
		{
			base.GetComponentInChildren<SpriteRenderer>().sprite = this.EggBreakSprite[1];
		}
		if (this.Egg && this.Health < this.startHealth / 3f)
		{
			base.GetComponentInChildren<SpriteRenderer>().sprite = this.EggBreakSprite[2];
		}
		// isDead keeps several hits in the same frame from running the death handling, drops and
		// reports more than once.
		if (this.Health <= 0 && !this.isDead)
		{
			this.isDead = true;
			SimplePool.Spawn(this._explosion, this._transform.position, Quaternion.identity);
			bool itemSpawned = false;
			// The drop chance is totalItemSpawn divided by totalenemyonrwave, because the int
			// range excludes its upper bound. With 20 enemies and 4 items left, values 0 to 3 of 0
			// to 19 succeed, a 20% chance.
			if (UnityEngine.Random.Range(0, this._levelmanager.totalenemyonrwave) < this._levelmanager.totalItemSpawn && this._levelmanager.totalItemSpawn > 0)
			{
				this._levelmanager.totalItemSpawn--;
				// Half of the drops use ItemPrefabs[6]. Otherwise, below level 20 one of indices 0
				// to 5 is picked; from level 20, 70% pick from 0 to 5 and 30% use index 8.
				if (UnityEngine.Random.Range(0, 100) < 50)
				{
					SimplePool.Spawn(this._levelmanager.ItemPrefabs[6], this._transform.position, Quaternion.identity);
				}
				else if (LevelManager.SelectedLevel < 20)
				{
					SimplePool.Spawn(this._levelmanager.ItemPrefabs[UnityEngine.Random.Range(0, 6)], this._transform.position, Quaternion.identity);
				}
				else if (UnityEngine.Random.Range(0, 100) < 70)
				{
					SimplePool.Spawn(this._levelmanager.ItemPrefabs[UnityEngine.Random.Range(0, 6)], this._transform.position, Quaternion.identity);
				}
				else
				{
					SimplePool.Spawn(this._levelmanager.ItemPrefabs[8], this._transform.position, Quaternion.identity);
				}
				itemSpawned = true;
			}
			// A 15% chance of ItemPrefabs[7], taken only when no regular item dropped and the
			// super budget remains.
			if (this._levelmanager.totalSuperSpawn > 0 && UnityEngine.Random.Range(0, 100) < 15 && !itemSpawned)
			{
				this._levelmanager.totalSuperSpawn--;
				SimplePool.Spawn(this._levelmanager.ItemPrefabs[7], this._transform.position, Quaternion.identity);
				itemSpawned = true;
			}
			// Level 11 uses a 70% chance and draws the second argument from 6 to 11; other levels
			// use 60% and 1 to 5.
			if (LevelManager.SelectedLevel == 11)
			{
				if (UnityEngine.Random.Range(0, 100) < 70)
				{
					this.prefab_spawncoin._spawnCoin(UnityEngine.Random.Range(0, 3), UnityEngine.Random.Range(6, 12), this._transform.position);
				}
			}
			else if (UnityEngine.Random.Range(0, 100) < 60)
			{
				this.prefab_spawncoin._spawnCoin(UnityEngine.Random.Range(0, 3), UnityEngine.Random.Range(1, 6), this._transform.position);
			}
			// The weapon drop from indices 0 to 5 needs level 11 or higher, budget left, a 20%
			// roll, and no earlier drop from this death.
			if (LevelManager.SelectedLevel >= 11 && this._levelmanager.totalWeaponSpawn > 0 && UnityEngine.Random.Range(0, 100) < 20 && !itemSpawned)
			{
				this._levelmanager.totalWeaponSpawn--;
				SimplePool.Spawn(this._levelmanager.ItemPrefabs[UnityEngine.Random.Range(0, 6)], this._transform.position, Quaternion.identity);
			}
			this._player.AddScore(100);
			if (this.Egg)
			{
				this._levelmanager.SpawnEnemyEgg(base.transform.position, this.listEnemyChild);
				SimplePool.Spawn(this.eggbreakEffect, base.transform.position, Quaternion.identity);
			}
			if (!this.ShieldEnemy)
			{
				this._levelmanager.CheckTotalChicken();
			}
			// A finite main orbit that has not yet reached stopfly is reported here instead.
			// stopfly sets movedone, so an enemy that already reported there is not counted twice.
			if (!(this.isChildBoss || this._Orbit == null || this._Orbit.MainOrbit.loops == -1 || this._Orbit.autoDestroy || this.movedone))
			{
				this._levelmanager.ReportEnemyStopFly();
			}
			this.isDead = true;
			SimplePool.Despawn(base.gameObject);
		}
	}

	/// <summary>
	/// Moves toward playerPos at speedAttack until within 0.1 units on x and y, then back toward
	/// currentPos at speedBack, snapping onto it on arrival.
	/// </summary>
	private IEnumerator FlyingTopPlayer(Vector3 currentPos, Vector3 playerPos, float speedAttack, float speedBack)
	{
		bool movefoward = true;
		bool moveback = true;
		while (movefoward)
		{
			this._transform.position = Vector3.MoveTowards(this._transform.position, playerPos, speedAttack * Time.deltaTime);
			if (Vector2.Distance(this._transform.position, playerPos) < 0.1f)
			{
				movefoward = false;
				moveback = true;
			}
			yield return null;
		}
		while (moveback)
		{
			this._transform.position = Vector3.MoveTowards(this._transform.position, currentPos, speedBack * Time.deltaTime);
			if (Vector2.Distance(this._transform.position, currentPos) < 0.1f)
			{
				this._transform.position = currentPos;
				yield break;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Each projectile tag is checked on its own and reads Damage from its matching component. A
	/// missile is also told it hit, after the damage is applied.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D _bullet)
	{
		if (_bullet.CompareTag(Tags.rocket_player))
		{
			this.DecreaseHealth(_bullet.gameObject.GetComponent<Missile>().Damage);
			_bullet.gameObject.GetComponent<Missile>().TriggerEnemy();
		}
		if (_bullet.CompareTag(Tags.bullet_player))
		{
			this.DecreaseHealth(_bullet.gameObject.GetComponent<Bullet1>().Damage);
		}
		if (_bullet.CompareTag(Tags.bullet_ice_player))
		{
			this.DecreaseHealth(_bullet.gameObject.GetComponent<IceBullet>().Damage);
		}
		if (_bullet.CompareTag(Tags.laser_player))
		{
			this.DecreaseHealth(_bullet.gameObject.GetComponent<BulletLaser>().Damage);
		}
	}

	/// <summary>
	/// Every 2 s plus one frame, fires with an 8% chance, about one shot per 25 s on average. Below
	/// level 15 it fires BulletEnemy; from level 15 it fires a random one of BulletEnemyv2[0..2].
	/// It loops until OnDisable stops coroutines.
	/// </summary>
	private IEnumerator SpawnBullet()
	{
		base.StartCoroutine(this.setNewBulletDame());
		for (;;)
		{
			yield return new WaitForSeconds(2f);
			if (UnityEngine.Random.Range(0, 100) < 8)
			{
				SoundManager.instance.PlayEnemyShot1();
				if (LevelManager.SelectedLevel < 15)
				{
					SimplePool.Spawn(this.BulletEnemy, this._transform.position, Quaternion.identity);
				}
				else
				{
					SimplePool.Spawn(this.BulletEnemyv2[UnityEngine.Random.Range(0, 3)], this._transform.position, Quaternion.identity);
				}
			}
			yield return null;
		}
	}

	private IEnumerator disableRotate()
	{
		float angle = 0f;
		// eulerAngles.z is reported in 0..360, so it is taken as a signed tilt first: beyond 20
		// degrees either way, such as -90 read as 270, snaps to 180, while -5 read as 355 snaps to
		// 0. This repeats every frame until coroutines stop.
		if (Mathf.Abs(Mathf.DeltaAngle(0f, this._transform.rotation.eulerAngles.z)) > 20f)
		{
			angle = 180f;
		}
		for (;;)
		{
			this._transform.rotation = Quaternion.Euler(0f, 0f, angle);
			yield return null;
		}
	}

	/// <summary>
	/// Each call starts another per-frame rotation lock; all of them end only when coroutines are
	/// stopped.
	/// </summary>
	public void StartDisableRotate()
	{
		base.StartCoroutine(this.disableRotate());
	}

	public void StartMoving()
	{
		if (this.Meteor)
		{
			this.MeteorMoving();
			return;
		}
		// The waypoints are copied with z forced to 0, so the tween stays on the 2D plane.
		List<Vector3> wps = this._Orbit.MainOrbit.wps;
		List<Vector3> list = new List<Vector3>();
		for (int i = 0; i < wps.Count; i++)
		{
			list.Add(new Vector3(wps[i].x, wps[i].y, 0f));
		}
		// For a finite, non-despawning, non-falling orbit, the last indexSpawn waypoints are
		// dropped. With 8 waypoints and indexSpawn 3, the enemy stops at the fifth, so later
		// spawns halt earlier along the same path.
		if (this.indexSpawn != 0 && this._Orbit.MainOrbit.loops != -1 && !this._Orbit.autoDestroy && !this._Orbit.FlyRandomDown)
		{
			list.RemoveRange(list.Count - this.indexSpawn, this.indexSpawn);
		}
		Vector3[] path = list.ToArray();
		if (this.Egg)
		{
			// Eggs follow the path without turning to face it.
			this._transform.DOPath(path, this._Orbit.MainOrbit.duration, this._Orbit.MainOrbit.pathType, this._Orbit.MainOrbit.pathMode, this._Orbit.MainOrbit.pathResolution, null).SetOptions(this._Orbit.MainOrbit.isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.MainOrbit.delay).SetLoops(this._Orbit.MainOrbit.loops, this._Orbit.MainOrbit.loopType).SetEase(this._Orbit.MainOrbit.easeCurve).OnComplete(new TweenCallback(this.RotateToDefault));
			return;
		}
		if (!this._Orbit.autoDestroy)
		{
			// SetLookAt with Vector3.left as forward turns the sprite's left side toward the
			// direction of travel.
			this._transform.DOPath(path, this._Orbit.MainOrbit.duration, this._Orbit.MainOrbit.pathType, this._Orbit.MainOrbit.pathMode, this._Orbit.MainOrbit.pathResolution, null).SetOptions(this._Orbit.MainOrbit.isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.MainOrbit.delay).SetLoops(this._Orbit.MainOrbit.loops, this._Orbit.MainOrbit.loopType).SetLookAt(0f, Vector3.left, null).SetEase(this._Orbit.MainOrbit.easeCurve).OnComplete(new TweenCallback(this.RotateToDefault));
			return;
		}
		// An autoDestroy orbit despawns the enemy when the path ends instead of settling into a
		// resting rotation.
		this._transform.DOPath(path, this._Orbit.MainOrbit.duration, this._Orbit.MainOrbit.pathType, this._Orbit.MainOrbit.pathMode, this._Orbit.MainOrbit.pathResolution, null).SetOptions(this._Orbit.MainOrbit.isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.MainOrbit.delay).SetLoops(this._Orbit.MainOrbit.loops, this._Orbit.MainOrbit.loopType).SetLookAt(0f, Vector3.left, null).SetEase(this._Orbit.MainOrbit.easeCurve).OnComplete(new TweenCallback(this.DeSpawnGameobject));
	}

	private void MeteorMoving()
	{
		// Size 30 to 59 scales both health and sprite. Size 40 with Health 10 gives 40 / 20 * 10 =
		// 20 health and a scale of 0.4.
		int size = UnityEngine.Random.Range(30, 60);
		this.Health = (this.BaseHealth = (int)(size / 20f * this.Health));
		base.transform.localScale = new Vector3(size / 100f, size / 100f, 1f);
		Vector3[] path = this._Orbit.MainOrbit.wps.ToArray();
		for (int i = 0; i < this.particleMeteor.Count; i++)
		{
			ParticleSystem.MainModule main = this.particleMeteor[i].main;
			main.startSize = size / 100f;
		}
		// One vertical offset of -0.7 to 0.7 shifts every waypoint, so each meteor follows a
		// parallel copy of the orbit.
		float offset = UnityEngine.Random.Range(-0.7f, 0.7f);
		for (int j = 0; j < path.Length; j++)
		{
			path[j] += new Vector3(0f, offset, 0f);
		}
		// The start delay is reused as 0 to 2.4 s in 0.1 s steps. The duration varies from 2 s
		// shorter to 0.5 s longer than the orbit's own.
		offset = UnityEngine.Random.Range(0, 25) / 10f;
		this._transform.DOPath(path, UnityEngine.Random.Range(this._Orbit.MainOrbit.duration - 2f, this._Orbit.MainOrbit.duration + 0.5f), this._Orbit.MainOrbit.pathType, this._Orbit.MainOrbit.pathMode, this._Orbit.MainOrbit.pathResolution, null).SetOptions(this._Orbit.MainOrbit.isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(offset).SetLoops(1).SetEase(Ease.Linear).SetLookAt(0f, Vector3.right, null).OnComplete(new TweenCallback(this.DeSpawnGameobject));
	}

	private void RotateToDefault()
	{
		if (this.noRotate)
		{
			this.stopfly();
			return;
		}
		// Rebuilding the rotation from z alone drops any x or y tilt left by the look-at, so the
		// 0.5 s DORotate turns only in the plane.
		this._transform.rotation = Quaternion.Euler(0f, 0f, this._transform.eulerAngles.z);
		if (this.Shield0)
		{
			this._transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.Fast).OnComplete(new TweenCallback(this.stopfly));
			return;
		}
		if (!this.EnemyFlip)
		{
			this._transform.DORotate(new Vector3(0f, 0f, -90f), 0.5f, RotateMode.Fast).OnComplete(new TweenCallback(this.stopfly));
			return;
		}
		this._transform.DORotate(new Vector3(0f, 0f, 90f), 0.5f, RotateMode.Fast).OnComplete(new TweenCallback(this.stopfly));
	}

	/// <summary>
	/// Reports to the level manager before killing tweens and returning to the pool, covering
	/// enemies that leave by path end rather than death.
	/// </summary>
	private void DeSpawnGameobject()
	{
		this._levelmanager.CheckTotalChicken();
		base.transform.DOKill(false);
		SimplePool.Despawn(base.gameObject);
	}

	private void stopfly()
	{
		// FlyRandomDown starts a new path that ends in DeSpawnGameobject, yet the stop is still
		// reported immediately below.
		if (this._Orbit.FlyRandomDown)
		{
			this.FlyRandomDown(11f);
		}
		this.movedone = true;
		this._levelmanager.ReportEnemyStopFly();
	}

	/// <summary>
	/// Begins the optional second phase after the main orbit, unless noRotate is set or no orbit is
	/// assigned. It either orbits a point, or chains up to five AdditionOrBit stages, or falls back
	/// to the open-ended movers.
	/// </summary>
	public void AdditionMoving1()
	{
		if (this.noRotate || this._Orbit == null)
		{
			return;
		}
		if (this._Orbit.rotateAroundPoint)
		{
			this.startRotateAroundPoint();
			return;
		}
		if (this._Orbit.AdditionOrBit[0] != null)
		{
			Vector3[] path = this._Orbit.AdditionOrBit[0].wps.ToArray();
			// A local orbit's waypoints are offsets from the current position. Otherwise only the
			// first waypoint is replaced by the current position, so the path starts where the
			// enemy is.
			if (this._Orbit.LocalOrbit[0])
			{
				for (int i = 0; i < path.Length; i++)
				{
					path[i] += this._transform.position;
				}
			}
			else
			{
				path[0] = this._transform.position;
			}
			if (this.Egg)
			{
				this._transform.DOPath(path, this._Orbit.AdditionOrBit[0].duration, this._Orbit.AdditionOrBit[0].pathType, this._Orbit.AdditionOrBit[0].pathMode, this._Orbit.AdditionOrBit[0].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[0].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.AdditionOrBit[0].delay).SetLoops(this._Orbit.AdditionOrBit[0].loops, this._Orbit.AdditionOrBit[0].loopType).SetEase(this._Orbit.AdditionOrBit[0].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving2));
				return;
			}
			// OrientType.None uses the look-ahead-only SetLookAt overload; other orient types face
			// travel with the left side, as the main orbit does.
			if (this._Orbit.AdditionOrBit[0].orientType == OrientType.None)
			{
				this._transform.DOPath(path, this._Orbit.AdditionOrBit[0].duration, this._Orbit.AdditionOrBit[0].pathType, this._Orbit.AdditionOrBit[0].pathMode, this._Orbit.AdditionOrBit[0].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[0].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.AdditionOrBit[0].delay).SetLoops(this._Orbit.AdditionOrBit[0].loops, this._Orbit.AdditionOrBit[0].loopType).SetLookAt(1f).SetEase(this._Orbit.AdditionOrBit[0].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving2));
			}
			else
			{
				this._transform.DOPath(path, this._Orbit.AdditionOrBit[0].duration, this._Orbit.AdditionOrBit[0].pathType, this._Orbit.AdditionOrBit[0].pathMode, this._Orbit.AdditionOrBit[0].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[0].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.AdditionOrBit[0].delay).SetLoops(this._Orbit.AdditionOrBit[0].loops, this._Orbit.AdditionOrBit[0].loopType).SetLookAt(0f, Vector3.left, null).SetEase(this._Orbit.AdditionOrBit[0].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving2));
				return;
			}
		}
		else
		{
			// These three flags are checked independently, so more than one mover can be started
			// on the same transform.
			if (this._Orbit.centerPoint != null)
			{
				this.FlySymmetric();
			}
			if (this._Orbit.FlyRandom)
			{
				this.FlyRandom();
			}
			if (this._Orbit.FlyRandomType2)
			{
				this.RandomType2();
				return;
			}
		}
	}

	private void AdditionMoving2()
	{
		if (this._Orbit.AdditionOrBit[1] != null)
		{
			Vector3[] path = this._Orbit.AdditionOrBit[1].wps.ToArray();
			if (this._Orbit.LocalOrbit[1])
			{
				for (int i = 0; i < path.Length; i++)
				{
					path[i] += this._transform.position;
				}
			}
			else
			{
				path[0] = this._transform.position;
			}
			if (this._Orbit.AdditionOrBit[1].orientType == OrientType.None)
			{
				// Starts the 0.5 s turn to ±90° while the path tween of the same branch also
				// begins.
				this.EnemyRotateDefault();
			}
			if (this._Orbit.AdditionOrBit[1].orientType == OrientType.None)
			{
				this._transform.DOPath(path, this._Orbit.AdditionOrBit[1].duration, this._Orbit.AdditionOrBit[1].pathType, this._Orbit.AdditionOrBit[1].pathMode, this._Orbit.AdditionOrBit[1].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[1].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.AdditionOrBit[1].delay).SetLoops(this._Orbit.AdditionOrBit[1].loops, this._Orbit.AdditionOrBit[1].loopType).SetLookAt(1f).SetEase(this._Orbit.AdditionOrBit[1].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving3));
				return;
			}
			this._transform.DOPath(path, this._Orbit.AdditionOrBit[1].duration, this._Orbit.AdditionOrBit[1].pathType, this._Orbit.AdditionOrBit[1].pathMode, this._Orbit.AdditionOrBit[1].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[1].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.AdditionOrBit[1].delay).SetLoops(this._Orbit.AdditionOrBit[1].loops, this._Orbit.AdditionOrBit[1].loopType).SetLookAt(0f, Vector3.left, null).SetEase(this._Orbit.AdditionOrBit[1].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving3));
			return;
		}
		else
		{
			if (this._Orbit.FlyRandom)
			{
				this.FlyRandom();
				return;
			}
			if (this._Orbit.FlyRandomType2)
			{
				this.RandomType2();
				return;
			}
			// With no second stage and neither random flag set, the enemy only turns to its
			// resting angle and stays put.
			this.EnemyRotateDefault();
			return;
		}
	}

	private void AdditionMoving3()
	{
		if (this._Orbit.AdditionOrBit[2] != null)
		{
			Vector3[] path = this._Orbit.AdditionOrBit[2].wps.ToArray();
			if (this._Orbit.LocalOrbit[2])
			{
				for (int i = 0; i < path.Length; i++)
				{
					path[i] += this._transform.position;
				}
			}
			else
			{
				path[0] = this._transform.position;
			}
			if (this._Orbit.AdditionOrBit[2].orientType == OrientType.None)
			{
				this.EnemyRotateDefault();
			}
			if (this._Orbit.AdditionOrBit[2].orientType == OrientType.None)
			{
				this._transform.DOPath(path, this._Orbit.AdditionOrBit[2].duration, this._Orbit.AdditionOrBit[2].pathType, this._Orbit.AdditionOrBit[2].pathMode, this._Orbit.AdditionOrBit[2].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[2].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.AdditionOrBit[2].delay).SetLoops(this._Orbit.AdditionOrBit[2].loops, this._Orbit.AdditionOrBit[2].loopType).SetLookAt(1f).SetEase(this._Orbit.AdditionOrBit[2].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving4));
				return;
			}
			this._transform.DOPath(path, this._Orbit.AdditionOrBit[2].duration, this._Orbit.AdditionOrBit[2].pathType, this._Orbit.AdditionOrBit[2].pathMode, this._Orbit.AdditionOrBit[2].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[2].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(this._Orbit.AdditionOrBit[2].delay).SetLoops(this._Orbit.AdditionOrBit[2].loops, this._Orbit.AdditionOrBit[2].loopType).SetLookAt(0f, Vector3.left, null).SetEase(this._Orbit.AdditionOrBit[2].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving4));
			return;
		}
		else
		{
			if (this._Orbit.FlyRandom)
			{
				this.FlyRandom();
				return;
			}
			this.EnemyRotateDefault();
			return;
		}
	}

	private void AdditionMoving4()
	{
		if (this._Orbit.AdditionOrBit[3] != null)
		{
			Vector3[] path = this._Orbit.AdditionOrBit[3].wps.ToArray();
			if (this._Orbit.LocalOrbit[3])
			{
				for (int i = 0; i < path.Length; i++)
				{
					path[i] += this._transform.position;
				}
			}
			else
			{
				path[0] = this._transform.position;
			}
			if (this._Orbit.AdditionOrBit[3].orientType == OrientType.None)
			{
				this.EnemyRotateDefault();
			}
			if (this._Orbit.AdditionOrBit[3].orientType == OrientType.None)
			{
				// Stages four and five set no delay, unlike the earlier stages.
				this._transform.DOPath(path, this._Orbit.AdditionOrBit[3].duration, this._Orbit.AdditionOrBit[3].pathType, this._Orbit.AdditionOrBit[3].pathMode, this._Orbit.AdditionOrBit[3].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[3].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetLoops(this._Orbit.AdditionOrBit[3].loops, this._Orbit.AdditionOrBit[3].loopType).SetLookAt(1f).SetEase(this._Orbit.AdditionOrBit[3].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving5));
				return;
			}
			this._transform.DOPath(path, this._Orbit.AdditionOrBit[3].duration, this._Orbit.AdditionOrBit[3].pathType, this._Orbit.AdditionOrBit[3].pathMode, this._Orbit.AdditionOrBit[3].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[3].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetLoops(this._Orbit.AdditionOrBit[3].loops, this._Orbit.AdditionOrBit[3].loopType).SetLookAt(0f, Vector3.left, null).SetEase(this._Orbit.AdditionOrBit[3].easeCurve).OnComplete(new TweenCallback(this.AdditionMoving5));
			return;
		}
		else
		{
			if (this._Orbit.FlyRandom)
			{
				this.FlyRandom();
				return;
			}
			this.EnemyRotateDefault();
			return;
		}
	}

	private void AdditionMoving5()
	{
		if (this._Orbit.AdditionOrBit[4] != null)
		{
			Vector3[] path = this._Orbit.AdditionOrBit[4].wps.ToArray();
			if (this._Orbit.LocalOrbit[4])
			{
				for (int i = 0; i < path.Length; i++)
				{
					path[i] += this._transform.position;
				}
			}
			else
			{
				path[0] = this._transform.position;
			}
			if (this._Orbit.AdditionOrBit[4].orientType == OrientType.None)
			{
				this.EnemyRotateDefault();
			}
			if (this._Orbit.AdditionOrBit[4].orientType == OrientType.None)
			{
				this._transform.DOPath(path, this._Orbit.AdditionOrBit[4].duration, this._Orbit.AdditionOrBit[4].pathType, this._Orbit.AdditionOrBit[4].pathMode, this._Orbit.AdditionOrBit[4].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[4].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetLoops(this._Orbit.AdditionOrBit[4].loops, this._Orbit.AdditionOrBit[4].loopType).SetLookAt(1f).SetEase(this._Orbit.AdditionOrBit[4].easeCurve).OnComplete(new TweenCallback(this.CompleteMoving));
				return;
			}
			this._transform.DOPath(path, this._Orbit.AdditionOrBit[4].duration, this._Orbit.AdditionOrBit[4].pathType, this._Orbit.AdditionOrBit[4].pathMode, this._Orbit.AdditionOrBit[4].pathResolution, null).SetOptions(this._Orbit.AdditionOrBit[4].isClosedPath, AxisConstraint.None, AxisConstraint.None).SetLoops(this._Orbit.AdditionOrBit[4].loops, this._Orbit.AdditionOrBit[4].loopType).SetLookAt(0f, Vector3.left, null).SetEase(this._Orbit.AdditionOrBit[4].easeCurve).OnComplete(new TweenCallback(this.CompleteMoving));
			return;
		}
		else if (this._Orbit.FlyRandom)
		{
			this.FlyRandom();
			return;
		}
	}

	private void CompleteMoving()
	{
		if (this._Orbit.FlyRandom)
		{
			this.FlyRandom();
			return;
		}
		this.EnemyRotateDefault();
	}

	/// <summary>
	/// Snaps to the resting angle, then builds a 6 s Catmull-Rom path of three random hops.
	/// OnComplete calls this method again, so the wandering never ends on its own.
	/// </summary>
	public void FlyRandom()
	{
		if (this.EnemyFlip)
		{
			base.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
		}
		else
		{
			base.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
		}
		Vector3[] points = new Vector3[4];
		points[0] = this._transform.position;
		int direction = 0;
		for (int i = 1; i < points.Length; i++)
		{
			// Each hop picks one diagonal quadrant and moves 1.0 to 1.9 units on each axis.
			direction = UnityEngine.Random.Range(0, 4);
			if (direction == 0)
			{
				points[i] = points[i - 1] + new Vector3(UnityEngine.Random.Range(10, 20) / 10f, UnityEngine.Random.Range(10, 20) / 10f, 0f);
			}
			else if (direction == 1)
			{
				points[i] = points[i - 1] + new Vector3(-UnityEngine.Random.Range(10, 20) / 10f, UnityEngine.Random.Range(10, 20) / 10f, 0f);
			}
			else if (direction == 2)
			{
				points[i] = points[i - 1] + new Vector3(UnityEngine.Random.Range(10, 20) / 10f, -UnityEngine.Random.Range(10, 20) / 10f, 0f);
			}
			else if (direction == 3)
			{
				points[i] = points[i - 1] + new Vector3(-UnityEngine.Random.Range(10, 20) / 10f, -UnityEngine.Random.Range(10, 20) / 10f, 0f);
			}
			// Keeps points 0.5 units in from the sides, and vertically between 2 units above the
			// bottom and three quarters of the half height. With half height 5, that is -3 to
			// 3.75.
			points[i] = new Vector3(Mathf.Clamp(points[i].x, -this.RangeCamera.x + 0.5f, this.RangeCamera.x - 0.5f), Mathf.Clamp(points[i].y, -this.RangeCamera.y + 2f, this.RangeCamera.y - this.RangeCamera.y / 4f), 0f);
		}
		this._transform.DOPath(points, 6f, PathType.CatmullRom, PathMode.Full3D, 10, null).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.FlyRandom));
	}

	private void EnemyRotateDefault()
	{
		this._transform.rotation = Quaternion.Euler(0f, 0f, this._transform.eulerAngles.z);
		if (!this.EnemyFlip)
		{
			this._transform.DORotate(new Vector3(0f, 0f, -90f), 0.5f, RotateMode.Fast);
			return;
		}
		this._transform.DORotate(new Vector3(0f, 0f, 90f), 0.5f, RotateMode.Fast);
	}

	/// <summary>
	/// A path from the current position through centerPoint to the mirrored point, played back and
	/// forth forever. From (1,2) around (0,0), it reaches (-1,-2).
	/// </summary>
	private void FlySymmetric()
	{
		Vector3[] path = new Vector3[]
		{
			this._transform.position,
			this._Orbit.centerPoint.position,
			this._Orbit.centerPoint.position + (this._Orbit.centerPoint.position - this._transform.position)
		};
		this._transform.DOPath(path, 5f, PathType.Linear, PathMode.Full3D, 10, null).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}

	private void startRotateAroundPoint()
	{
		base.StartCoroutine(this.threatRotateAroundPoint());
		// When rotatePoint has a DOTweenPath, the pivot follows that path too, carrying its
		// parented enemies along.
		if (this._Orbit.rotatePoint.GetComponent<DOTweenPath>() != null)
		{
			this._Orbit.rotatePoint.DOPath(this._Orbit.rotatePoint.GetComponent<DOTweenPath>().wps.ToArray(), this._Orbit.rotatePoint.GetComponent<DOTweenPath>().duration, PathType.CatmullRom, PathMode.Full3D, 10, null).SetEase(this._Orbit.rotatePoint.GetComponent<DOTweenPath>().easeCurve).SetLoops(this._Orbit.rotatePoint.GetComponent<DOTweenPath>().loops).SetOptions(this._Orbit.rotatePoint.GetComponent<DOTweenPath>().isClosedPath, AxisConstraint.None, AxisConstraint.None);
		}
	}

	private IEnumerator threatRotateAroundPoint()
	{
		// Parenting makes the enemy move with the pivot. OnEnable undoes the parenting on reuse.
		base.transform.parent = this._Orbit.rotatePoint;
		for (;;)
		{
			// Without effectRotate, the rotation is reset to the resting angle every frame before
			// RotateAround, so the sprite keeps facing one way while circling.
			if (!this._Orbit.effectRotate)
			{
				if (!this.EnemyFlip)
				{
					base.transform.rotation = Quaternion.Euler(0f, 0f, -90f);
				}
				else
				{
					base.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
				}
			}
			// Turns speedRotate degrees per frame, scaled by timeScale, so the circling stops when
			// timeScale is 0.
			base.transform.RotateAround(this._Orbit.rotatePoint.position, Vector3.forward, this._Orbit.speedRotate * Time.timeScale);
			yield return null;
		}
	}

	private void FlyRandomDown(float maxDuration)
	{
		// Eleven points step down one unit each from y = 4 to y = -6, regardless of the start
		// height. x wanders ±1 per step, clamped to the camera half width.
		Vector3[] points = new Vector3[12];
		points[0] = base.transform.position;
		int startY = 5;
		for (int i = 1; i <= 11; i++)
		{
			points[i] = new Vector3(Mathf.Clamp(UnityEngine.Random.Range(points[i - 1].x - 1f, points[i - 1].x + 1f), -this.RangeCamera.x, this.RangeCamera.x), startY - i, 0f);
		}
		if (this.EnemyFlip)
		{
			// For the 11 s used by stopfly, the duration is 6 to 11 s. A flipped enemy keeps its
			// rotation, while others face travel with their left side.
			this._transform.DOPath(points, UnityEngine.Random.Range(maxDuration - 5f, maxDuration), PathType.CatmullRom, PathMode.Full3D, 10, null).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.DeSpawnGameobject));
			return;
		}
		this._transform.DOPath(points, UnityEngine.Random.Range(maxDuration - 5f, maxDuration), PathType.CatmullRom, PathMode.Full3D, 10, null).SetEase(Ease.Linear).SetLookAt(0f, Vector3.left, null).OnComplete(new TweenCallback(this.DeSpawnGameobject));
	}

	private void RandomType2()
	{
		// Each axis offset is an int from -10 to 9, divided by 10 and doubled, giving -2.0 to 1.8
		// in 0.2 steps.
		Vector3 target = base.transform.position + new Vector3(UnityEngine.Random.Range(-10, 10) / 10f * 2f, UnityEngine.Random.Range(-10, 10) / 10f * 2f, 0f);
		// Clamped to the camera, with y kept at least 1.5 units above the bottom.
		target = new Vector3(Mathf.Clamp(target.x, -this.RangeCamera.x, this.RangeCamera.x), Mathf.Clamp(target.y, -this.RangeCamera.y + 1.5f, this.RangeCamera.y), 0f);
		// After a 0.7 to 1.5 s pause, moves in 0.7 s and then calls itself for the next hop,
		// indefinitely.
		this._transform.DOMove(target, 0.7f, false).SetDelay(UnityEngine.Random.Range(0.7f, 1.5f)).SetEase(Ease.InOutQuad).OnComplete(new TweenCallback(this.RandomType2));
	}

	public void SpawnFromBlackHole()
	{
		// Picks a point on a circle of radius 1.5 to 2.2. x is uniform across the diameter, and y
		// = ±√(r² − x²); for r = 2 and x = 1.2, y = ±1.6.
		float radius = UnityEngine.Random.Range(1.5f, 2.2f);
		float offsetX = UnityEngine.Random.Range(-radius, radius);
		float offsetY = 0f;
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			offsetY = Mathf.Sqrt(radius * radius - offsetX * offsetX);
		}
		else
		{
			offsetY = -Mathf.Sqrt(radius * radius - offsetX * offsetX);
		}
		Vector3[] path = new Vector3[]
		{
			base.transform.position,
			new Vector3(base.transform.position.x + offsetX, base.transform.position.y + offsetY, 0f)
		};
		base.transform.DOPath(path, 1f, PathType.Linear, PathMode.Full3D, 10, null).SetEase(Ease.OutSine).SetLookAt(0f, Vector3.left, null).OnComplete(new TweenCallback(this.EnemyBlackHoleRotateDefault));
	}

	/// <summary>
	/// After the black-hole exit, turns to the resting angle and then hands off to the endless
	/// FlyRandom wandering.
	/// </summary>
	private void EnemyBlackHoleRotateDefault()
	{
		this._transform.rotation = Quaternion.Euler(0f, 0f, this._transform.eulerAngles.z);
		if (!this.EnemyFlip)
		{
			this._transform.DORotate(new Vector3(0f, 0f, -90f), 0.5f, RotateMode.Fast).OnComplete(new TweenCallback(this.FlyRandom));
			return;
		}
		this._transform.DORotate(new Vector3(0f, 0f, 90f), 0.5f, RotateMode.Fast).OnComplete(new TweenCallback(this.FlyRandom));
	}

	private void OnDestroy()
	{
		try
		{
			// GetChild throws when there are fewer than two children, and the empty catch turns
			// that case into a no-op. Otherwise the second child is unparented so it is not
			// destroyed with the enemy.
			if (base.transform.GetChild(1) != null)
			{
				base.transform.GetChild(1).parent = null;
			}
		}
		catch
		{
		}
	}

	private int nextPoint;

	private Quaternion rotate2vector;

	private Vector3 distance2point;

	/// <summary>
	/// Current health, reduced by DecreaseHealth; at 0 or below, the enemy dies.
	/// </summary>
	[HideInInspector]
	public int Health;

	[HideInInspector]
	public int BaseHealth;

	/// <summary>
	/// Reference value for the egg's crack-stage thresholds at 2/3 and 1/3.
	/// </summary>
	[HideInInspector]
	public int startHealth;

	public GameObject BulletEnemy;

	/// <summary>
	/// Only indices 0 to 2 are ever picked when firing.
	/// </summary>
	public GameObject[] BulletEnemyv2 = new GameObject[3];

	public LevelManager _levelmanager;

	/// <summary>
	/// Half width and half height of the orthographic view, filled in Start.
	/// </summary>
	private Vector2 RangeCamera;

	[HideInInspector]
	public OrBit _Orbit;

	[HideInInspector]
	public int indexSpawn;

	public bool EnemyFlip;

	public SpawnCoin prefab_spawncoin;

	public GameObject _explosion;

	private Transform _transform;

	private Player _player;

	public bool SpecicalEnemy;

	[HideInInspector]
	public int[] listEnemyChild = new int[4];

	[HideInInspector]
	public int QType;

	private Tween tween;

	public bool Meteor;

	public bool ShieldEnemy;

	public bool Shield0;

	public bool noRotate;

	public bool Egg;

	[SerializeField]
	private Sprite[] EggBreakSprite = new Sprite[3];

	[SerializeField]
	private GameObject eggbreakEffect;

	[SerializeField]
	private List<ParticleSystem> particleMeteor;

	public bool movedone;

	public bool isChildBoss;

	[HideInInspector]
	public bool isDead;
}
