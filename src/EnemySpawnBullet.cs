/*
 * Fires enemy bullets from this object on a timer while it is active. OnEnable starts one of two
 * endless loops, chosen by Spawn3Ray, plus a one-shot coroutine that copies bullet damage values,
 * and OnDisable stops them all. Each loop tick rolls a percentage chance, checks that the object
 * lies inside the camera's half extents, and spawns pooled bullets. From level 15 on it uses the
 * v2 prefabs. RangeCamera, filled in Start, is the only state the loops and ScorpionBullet share.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnBullet : MonoBehaviour {

	public GameObject SingleBullet;
    public GameObject SingleBulletv2;
    /// <summary>
    /// Percent chance per tick. Random.Range(0, 100) gives 0..99, so 30 fires on 30 of 100 values,
    /// 0 never fires and 100 or more always fires.
    /// </summary>
    [SerializeField] private int ProbabilitySpawn;
	/// <summary>
	/// Seconds between rolls. Each loop also yields one extra frame after this wait.
	/// </summary>
	[SerializeField] private float timedelaySpawn;
	/// <summary>
	/// Selects the three-way spread loop instead of the single-shot loop, read once per OnEnable.
	/// </summary>
	[SerializeField] private bool Spawn3Ray;

    public GameObject BulletScorpion;
    public GameObject BulletScorpionv2;
    public Transform tailScorpion;
    [SerializeField] private int ProbabilitySpawnScorpion;
    /// <summary>
    /// Half width and half height of the orthographic view. Positions are compared against them
    /// directly, so they match the visible area only when the camera is centred on the world
    /// origin.
    /// </summary>
    private Vector2 RangeCamera;

    void Start()
    {
        // orthographicSize is already half the view height, and times aspect gives half the width.
        // For example, size 5 and aspect 0.5625 give (2.8125, 5).
        RangeCamera.y = Camera.main.orthographicSize;
        RangeCamera.x = RangeCamera.y * Camera.main.aspect;
    }

    /// <summary>
    /// OnEnable runs before Start on first activation, but each loop waits before reading
    /// RangeCamera, so Start has filled it by then. StopAllCoroutines in OnDisable keeps
    /// re-enabling from stacking loops.
    /// </summary>
    void OnEnable () {
		if (Spawn3Ray == false){
			StartCoroutine (SpawnSingleBullet ());
		}
		else{
			StartCoroutine (Spawn3Bullet ());
		}

        StartCoroutine(resetDamageBullet());
            }

    IEnumerator resetDamageBullet ()
    {
        // After a 0.1 s delay, copies the Damage value from SingleBullet's BulletEnemySpecial onto
        // SingleBulletv2's component and, when present, its miniBullet's.
        yield return new WaitForSeconds (0.1f);

        if (LevelManager.SelectedLevel >= 15)
        {
            if (SingleBulletv2 != null)
            {
                SingleBulletv2.GetComponent<BulletEnemySpecial>().Damage = SingleBullet.GetComponent<BulletEnemySpecial>().Damage;
            }
                       
            if (SingleBulletv2 != null && SingleBulletv2.GetComponent<BulletEnemySpecial>().miniBullet != null)
            {
                SingleBulletv2.GetComponent<BulletEnemySpecial>().miniBullet.GetComponent<BulletEnemySpecial>().Damage = SingleBullet.GetComponent<BulletEnemySpecial>().Damage;
            }
        }
    }


    IEnumerator SpawnSingleBullet (){
			while (true) {
				yield return new WaitForSeconds (timedelaySpawn);
				if (Random.Range (0, 100) < ProbabilitySpawn) {
				// The object must be strictly inside the horizontal half width and below the top
				// edge. There is no check against the bottom edge.
				if (transform.position.x < RangeCamera.x)
                {
                    if (transform.position.x > -RangeCamera.x)
                    {
                        if (transform.position.y < RangeCamera.y)
                        {
                            if (LevelManager.SelectedLevel < 15)
                            {
                                SimplePool.Spawn(SingleBullet, transform.position, Quaternion.Euler(0, 0, 0));
                            }
                            else
                            {
                                // Falls back to SingleBullet when no v2 prefab is assigned.
                                if (SingleBulletv2 != null)
                                {
                                    SimplePool.Spawn(SingleBulletv2, transform.position, Quaternion.Euler(0, 0, 0));
                                }
                                else
                                {
                                    SimplePool.Spawn(SingleBullet, transform.position, Quaternion.Euler(0, 0, 0));
                                }
                            }
                        }
                    }
                }
			
			}
				yield return null;
			}
	}

	IEnumerator Spawn3Bullet (){
		while (true) {
			yield return new WaitForSeconds (timedelaySpawn);

			if (Random.Range (0, 100) < ProbabilitySpawn) {
                if (transform.position.x < RangeCamera.x)
                {
                    if (transform.position.x > -RangeCamera.x)
                    {
                        if (transform.position.y < RangeCamera.y)
                        {
                            if (LevelManager.SelectedLevel < 15)
                            {
                                // Three bullets from the same point, rotated 0, +20 and −20
                                // degrees about z.
                                SimplePool.Spawn(SingleBullet, transform.position, Quaternion.Euler(0, 0, 0));
                                SimplePool.Spawn(SingleBullet, transform.position, Quaternion.Euler(0, 0, 20));
                                SimplePool.Spawn(SingleBullet, transform.position, Quaternion.Euler(0, 0, -20));
                            }
                            else
                            {
                                SimplePool.Spawn(SingleBulletv2, transform.position, Quaternion.Euler(0, 0, 0));
                                SimplePool.Spawn(SingleBulletv2, transform.position, Quaternion.Euler(0, 0, 20));
                                SimplePool.Spawn(SingleBulletv2, transform.position, Quaternion.Euler(0, 0, -20));
                            }
                        }
                    }
                }

            }
			yield return null;
		}
	}

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Fires with the same on-screen rule as the loops, from tailScorpion's position and
    /// rotation.
    /// </summary>
    void ScorpionBullet ()
    {
        // Rolls against ProbabilitySpawnScorpion, not ProbabilitySpawn.
        if (Random.Range(0, 100) < ProbabilitySpawnScorpion && transform.position.x < RangeCamera.x && transform.position.x > -RangeCamera.x && transform.position.y < RangeCamera.y)
        {
            if (LevelManager.SelectedLevel < 15)
            {
                SimplePool.Spawn(BulletScorpion, tailScorpion.position, tailScorpion.rotation);
            }
            else
            {
                SimplePool.Spawn(BulletScorpionv2, tailScorpion.position, tailScorpion.rotation);
            }

        }
    }
}
