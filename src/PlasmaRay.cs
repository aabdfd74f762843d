/*
 * Draws a beam from its plasma ball to one target and damages that target every 0.11 seconds.
 * FixedUpdate moves endObject onto the target, and the AttackEnemy coroutine picks the health
 * component by type code. The ray ends through StopAttackEnemy, which also frees its slot in the
 * ball's list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlasmaRay : MonoBehaviour {
    private int damage;
    public Transform endObject;
    public GameObject TargetEnemy;
    public PlasmaBall _plasmaBallClass;
    private bool startAttack;

    public int levelBonus;
    // Use this for initialization
    void Start()
    {
        // Start runs once per component, so a reused ray keeps the damage from its first enable;
        // with BasePower 10 and levelBonus 2 each hit does 12, about 109 per second.
        damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower + levelBonus;
    }
    void OnEnable()
    {
    }

    void FixedUpdate()
    {
        if (TargetEnemy != null && TargetEnemy.activeSelf)
        {
            endObject.position = TargetEnemy.transform.position;
        }

        // A missing target ends the ray.
        if(TargetEnemy == null)
        {
            startAttack = false;
            StopAttackEnemy();
        }
    }

    IEnumerator AttackEnemy(GameObject _enemy, int _enemyType)
    {
        startAttack = true;

        // Type 1 uses Enemy, type 2 uses MediumEnemyManager and type 3 uses the boss health behind
        // the hit point. Any other code deals no damage and leaves the ray in place.
        if (_enemyType == 1)
        {
            Enemy _enemyClass = _enemy.GetComponent<Enemy>();

            while (true)
            {
                yield return new WaitForSeconds(0.11f);
                _enemyClass.DecreaseHealth(damage);
                if (!_enemy.activeSelf)
                {
                    StopAttackEnemy();
                    yield break;
                }
            }
        }
        if (_enemyType == 2)
        {
            MediumEnemyManager _MediumEnemyClass = _enemy.GetComponent<MediumEnemyManager>();

            while (true)
            {
                yield return new WaitForSeconds(0.11f);
                _MediumEnemyClass.DecreaseHealth(damage);
                if (!_enemy.activeSelf)
                {
                    StopAttackEnemy();
                    yield break;
                }
            }
        }

        if (_enemyType == 3)
        {
            // A boss point's damage goes to its parent boss's HealthBossManager.
            HealthBossManager _bossClass = _enemy.GetComponent<BossPointManager>().parentBoss.GetComponent<HealthBossManager>();

            while (true)
            {
                yield return new WaitForSeconds(0.11f);
                _bossClass.DecreaseHealthBoss(damage);
                if (!_enemy.activeSelf)
                {
                    StopAttackEnemy();
                    yield break;
                }
            }
        }
    }

    public void StartAttackEnemy(GameObject enemy, int enemytype)
    {
        StartCoroutine(AttackEnemy(enemy, enemytype));
    }
    public void StopAttackEnemy()
    {
        // The ray is removed from the ball's list first, so the ball can give a new target a ray.
        _plasmaBallClass.listPlasmaRay.Remove(this.gameObject);
        StopAllCoroutines();
        // Unparented before despawning so it no longer sits under the ball.
        this.transform.parent = null;
        SimplePool.Despawn(this.gameObject);
    }

    void OnDisable()
    {
        TargetEnemy = null;
        startAttack = false;
        // Resetting the end point makes a reused ray start with its beam at its own origin.
        endObject.localPosition = Vector3.zero;
    }
}
