/*
 * Runs a medium enemy's life: health and health bar on enable, orbit entry movement, then
 * wandering or bunker rotation, damage from player missiles and lasers, and loot on death.
 * StartMoving needs m_orbit and indexSpawn set beforehand, and for the mBug4 type also mBug4Class,
 * to which it hands all movement. Death spawns an explosion and coins, may drop one item using the
 * level manager's counters, asks the level manager to recount, and returns the object to the pool.
 * OnDisable kills tweens on both transforms and stops invokes and coroutines, so a pooled copy
 * starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MediumEnemyManager : MonoBehaviour {
    public int Health;
    public UnityEngine.UI.Slider healthBar;

    private Vector2 RangeCamera;

    public GameObject Explosion;
    private Transform m_transform;
    private float timeLife = 20f;
    private float speed = .4f;
    private float rotateSpeed = 8f;
    public bool bunkerMoveRandom;
    public EnemyType enemyType;

    [HideInInspector]
    public int indexSpawn;

    [HideInInspector]
    public LevelManager m_levelManager;

    [HideInInspector]
    public OrBit m_orbit;

    [SerializeField] private Transform bunkertranform;

    public MediumBug4 mBug4Class;

    public Transform FirePointBunker;

    public SpawnCoin prefab_spawncoin;

    private bool isDead;

    void Awake () {
        m_transform = transform;
        RangeCamera.y = Camera.main.orthographicSize;
        RangeCamera.x = RangeCamera.y * Camera.main.aspect;
    }

    private void OnEnable () {
		// Base health is 3000, raised to 4000 from level 25 on; the bar's range follows so it
		// starts full.
		Health = 3000;
		if(LevelManager.SelectedLevel >= 25)
        {
            Health = 4000;
        }
        healthBar.maxValue = Health;
        healthBar.value = Health;
        isDead = false;
    }

    private void OnDisable () {
        m_transform.DOKill (false);
        bunkertranform.DOKill (false);
        CancelInvoke ();
        StopAllCoroutines ();
    }

    IEnumerator Appear () {
        yield return new WaitForSeconds (2);
    }

    public void StartMoving () {
        var wps = m_orbit.MainOrbit.wps;
        var waypoints = new List<Vector3> ();
        for (int i = 0; i < wps.Count; i++) {
            waypoints.Add (new Vector3 (wps[i].x, wps[i].y, 0));
        }
        // Removes the last indexSpawn orbit points; for example, 8 points with indexSpawn 2 leave
        // 6, so the path ends earlier.
        waypoints.RemoveRange (waypoints.Count - indexSpawn, indexSpawn);
        var themWaypoints = waypoints.ToArray ();

		// After the orbit, mBug6 goes into endless random wandering, while every other non-mBug4
		// type goes to BunkerAppear.
		if(enemyType != EnemyType.mBug4) {
        if (enemyType == EnemyType.mBug6) {
            transform.DOPath (themWaypoints, m_orbit.MainOrbit.duration, m_orbit.MainOrbit.pathType, m_orbit.MainOrbit.pathMode, m_orbit.MainOrbit.pathResolution, null)
                .SetOptions (m_orbit.MainOrbit.isClosedPath)
                .SetDelay (m_orbit.MainOrbit.delay)
                .SetLoops (m_orbit.MainOrbit.loops, m_orbit.MainOrbit.loopType)
                .SetEase (m_orbit.MainOrbit.easeCurve)
                .OnComplete (FlyRandom);
        } else {
            transform.DOPath (themWaypoints, m_orbit.MainOrbit.duration, m_orbit.MainOrbit.pathType, m_orbit.MainOrbit.pathMode, m_orbit.MainOrbit.pathResolution, null)
                .SetOptions (m_orbit.MainOrbit.isClosedPath)
                .SetDelay (m_orbit.MainOrbit.delay)
                .SetLoops (m_orbit.MainOrbit.loops, m_orbit.MainOrbit.loopType)
                .SetEase (m_orbit.MainOrbit.easeCurve)
                .OnComplete (BunkerAppear);
        }
		}
		else {
			mBug4Class.StartMovingMedium(indexSpawn, m_orbit);
		}
    }

    private void BunkerAppear () {
        if (bunkerMoveRandom) {
            FlyRandom ();
        }
        RandomRotateBunker ();
    }

    private void RandomRotateBunker () {
        float angle = Random.Range (-50, 50);
        // Duration is about a tenth of the angle plus up to half a second of jitter, clamped to
        // 0.5 to 7 seconds. For example, angle 30 with jitter 0.2 gives 3.2 s, while angle 2 with
        // jitter -0.1 gives 0.1, which is raised to 0.5.
        float rotateDuration = Mathf.Abs (angle / 10 + Random.Range (-.5f, .5f));
        rotateDuration = Mathf.Clamp (rotateDuration, .5f, 7);
        // Each finished turn starts the next one, so the bunker keeps swinging until its tweens
        // are killed in OnDisable.
        bunkertranform.DOLocalRotate (new Vector3 (0, 0, bunkertranform.eulerAngles.z + angle), rotateDuration)
            .SetEase (Ease.InOutSine)
            .OnComplete (RandomRotateBunker);
    }

    private void FlyRandom () {
        // Builds four points: the current position plus three random diagonal steps, clamped to
        // the same bounds as the mBug4 wander. They are traversed in a fixed 10 seconds, then the
        // wander restarts from the new position.
        Vector3[] themWaypoints = new Vector3[4];
        themWaypoints[0] = m_transform.position;
        int index = 0;
        for (int i = 1; i < themWaypoints.Length; i++) {
            index = Random.Range (0, 4);
            if (index == 0) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (Random.Range (10, 20) / 10f, Random.Range (10, 20) / 10f, 0);
            } else if (index == 1) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (-Random.Range (10, 20) / 10f, Random.Range (10, 20) / 10f, 0);
            } else if (index == 2) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (Random.Range (10, 20) / 10f, -Random.Range (10, 20) / 10f, 0);
            } else if (index == 3) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (-Random.Range (10, 20) / 10f, -Random.Range (10, 20) / 10f, 0);
            }
            themWaypoints[i] = new Vector3 (Mathf.Clamp (themWaypoints[i].x, -RangeCamera.x + 0.5f, RangeCamera.x - 0.5f), Mathf.Clamp (themWaypoints[i].y, -RangeCamera.y + 5, RangeCamera.y - RangeCamera.y / 4), 0);
        }
        m_transform.DOPath (themWaypoints, 10, PathType.CatmullRom)
            .SetEase (Ease.Linear)
            .OnComplete (FlyRandom);
    }

    private void Escape () {
        StopAllCoroutines ();
        m_transform.DOKill (false);
        Vector3[] themWaypoints = new Vector3[2];
        themWaypoints[0] = m_transform.position;
        // Straight run to x = 8 at the current height over 5 seconds, followed by Despawn.
        themWaypoints[1] = new Vector3 (8f, m_transform.position.y, 0);
        m_transform.DOPath (themWaypoints, 5, PathType.CatmullRom)
            .SetEase (Ease.Linear)
            .OnComplete (Despawn);
    }

    private void Despawn () {
        m_levelManager.CheckTotalChicken ();
        SimplePool.Despawn (this.gameObject);
    }

    public void DecreaseHealth (int damage) {
        Health -= damage;
        healthBar.value = Health;
        // isDead limits death handling to a single run, even if more hits arrive after health is
        // already below zero.
        if (Health <= 0 && !isDead) {
            isDead = true;
            if (Explosion != null) {
                SimplePool.Spawn (Explosion, m_transform.position, Quaternion.Euler (-90, 0, 0));
            }
            //spawn coin
            prefab_spawncoin._spawnCoin (Random.Range (0, 3), Random.Range (15, 25), m_transform.position);
            //Spawning Parts
            bool itemSpawned = false;
            // First drop check: while totalSuperSpawn is above zero, an 80% roll spawns
            // ItemPrefabs[7] and sets itemSpawned, which blocks the second check.
            if (m_levelManager.totalSuperSpawn > 0 && Random.Range (0, 100) < 80 && !itemSpawned) {
                m_levelManager.totalSuperSpawn--;
                SimplePool.Spawn (m_levelManager.ItemPrefabs[7], this.transform.position, Quaternion.identity);
                itemSpawned = true;
            }
            // Chance is totalItemSpawn out of totalenemyonrwave; for example, 3 items left across
            // 30 enemies gives 10%. Half of these drops are ItemPrefabs[6]. The rest pick from
            // indices 0 to 5, except that from level 20 on, 30% of them become ItemPrefabs[8]
            // instead.
            if (Random.Range (0, m_levelManager.totalenemyonrwave) < m_levelManager.totalItemSpawn && !itemSpawned && m_levelManager.totalItemSpawn > 0) {
                m_levelManager.totalItemSpawn--;
                if (Random.Range (0, 100) < 50) {
                    SimplePool.Spawn (m_levelManager.ItemPrefabs[6], this.transform.position, Quaternion.identity);
                } else {
                    if (LevelManager.SelectedLevel < 20) {
                        SimplePool.Spawn (m_levelManager.ItemPrefabs[Random.Range (0, 6)], this.transform.position, Quaternion.identity);
                    } else {
                        if (Random.Range (0, 100) < 70) {
                            SimplePool.Spawn (m_levelManager.ItemPrefabs[Random.Range (0, 6)], this.transform.position, Quaternion.identity);
                        } else {
                            SimplePool.Spawn (m_levelManager.ItemPrefabs[8], this.transform.position, Quaternion.identity);
                        }
                    }
                }
                itemSpawned = true;
            }
            m_levelManager.CheckTotalChicken ();
            SimplePool.Despawn (this.gameObject);
        }
    }

    /// <summary>
    /// Only missiles and lasers hurt this enemy; a missile is also told about the hit through
    /// TriggerEnemy.
    /// </summary>
    private void OnTriggerEnter2D (Collider2D _bullet) {
        if (_bullet.CompareTag (Tags.rocket_player)) {
            DecreaseHealth (_bullet.gameObject.GetComponent<Missile> ().Damage);
            _bullet.gameObject.GetComponent<Missile> ().TriggerEnemy ();
        }

        if (_bullet.CompareTag (Tags.laser_player)) {
            DecreaseHealth (_bullet.gameObject.GetComponent<BulletLaser> ().Damage);
        }
    }
}
