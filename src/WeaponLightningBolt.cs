/*
 * Aims a lightning beam from the player at the nearest target and damages it in fixed ticks. The
 * weapon follows the player at an offset, and its trigger events add and remove chickens, boss
 * points and enemies in EnemyInRange. CheckEnemyNeareat runs on those events, every 0.5 s from
 * Update and whenever an attack ends. It prunes the list, attaches EndPos to the closest target
 * and restarts the matching attack coroutine. With no target, EndPos returns to defaultPos;
 * disabling stops all coroutines and clears the list.
 */
using UnityEngine;

public class WeaponLightningBolt : MonoBehaviour
{
    /// <summary>
    /// Keeping these handles lets CheckEnemyNeareat stop whichever attack is running before it
    /// starts another on the new target.
    /// </summary>
    private System.Collections.IEnumerator _CoroutineAttackEnemy;
    private System.Collections.IEnumerator _CoroutineAttackMediumEnemy;
    private System.Collections.IEnumerator _CoroutineAttackBoss;
    public Transform defaultPos;
    public Transform EndPos;
    private Transform spaceship;
    [HideInInspector]
    public ThunderWeaponController m_thunder;
    public bool bossdie;

    [SerializeField]
    private Vector3 MarginPlayer;
    [SerializeField]
    private float defaultPosX;
    /// <summary>
    /// Entries can become inactive or destroyed without a trigger exit, so both Check methods prune
    /// the list before measuring.
    /// </summary>
    private System.Collections.Generic.List<GameObject> EnemyInRange = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// CheckEnemyNeareat resets this countdown, so retargeting happens at least every half second
    /// even when no trigger events fire.
    /// </summary>
    float timeCheckEnemy = 0.5f;

    GameObject _Boss;

    void Awake()
    {
        // Awake needs an object tagged as player and a parent carrying ThunderWeaponController;
        // m_thunder supplies the damage for every tick.
        spaceship = GameObject.FindWithTag(Tags.player).transform;
        m_thunder = transform.parent.GetComponent<ThunderWeaponController>();
    }

    void OnEnable()
    {
        bossdie = false;
        transform.position = spaceship.position + MarginPlayer;
        EndPos.gameObject.SetActive(true);
    }
    void OnDisable()
    {
        StopAllCoroutines();
        EndPos.gameObject.SetActive(false);
        EnemyInRange.Clear();
    }

    void Update()
    {
        // defaultPos keeps its own y, has z forced to 0 and sits defaultPosX to the side; with the
        // weapon at x 2 and defaultPosX 1.5 it sits at x 3.5.
        defaultPos.position = new Vector3(transform.position.x + defaultPosX, defaultPos.position.y, 0);
        transform.position = spaceship.position + MarginPlayer;
        // check
        timeCheckEnemy -= Time.deltaTime;
        if (timeCheckEnemy < 0)
        {
            CheckEnemyNeareat();
        }
    }

    void OnTriggerEnter2D(Collider2D _other)
    {
        if (_other.CompareTag(Tags.chicken) || _other.CompareTag(Tags.BossPoint) || _other.CompareTag(Tags.Enemy))
        {
            if (_other.gameObject.activeSelf)
            {
                EnemyInRange.Add(_other.gameObject);
                CheckEnemyNeareat();
            }
        }
    }
    void OnTriggerExit2D(Collider2D _other)
    {
        // Inactive colliders that leave are not removed here; the pruning pass in
        // CheckEnemyNeareat drops them later.
        if (_other.gameObject != null)
        {
            if (_other.CompareTag(Tags.chicken) || _other.CompareTag(Tags.BossPoint) || _other.CompareTag(Tags.Enemy))
            {
                if (_other.gameObject.activeSelf)
                {
                    EnemyInRange.Remove(_other.gameObject);
                    CheckEnemyNeareat();
                }
            }
        }
    }

    void CheckEnemyNeareat()
    {
        timeCheckEnemy = 0.5F;
        // check distance
        var nearestDistance = 100f;
        float enemyDistance = 0;
        int nearestIndex = -1;
        // remove not active
        for (int i = EnemyInRange.Count - 1; i >= 0; i--)
        {
            if (EnemyInRange[i] == null || !EnemyInRange[i].activeSelf)
            {
                EnemyInRange.RemoveAt(i);
            }
        }
        for (int i = 0; i < EnemyInRange.Count; i++)
        {
            enemyDistance = Vector2.Distance(EnemyInRange[i].transform.position, transform.position);
            if (enemyDistance <= nearestDistance)
            {
                nearestIndex = i;
                nearestDistance = enemyDistance;
            }
        }
        // All three attacks are stopped first, so a retarget never leaves an earlier coroutine
        // still dealing damage.
        if (_CoroutineAttackEnemy != null)
            StopCoroutine(_CoroutineAttackEnemy);
        if (_CoroutineAttackMediumEnemy != null)
            StopCoroutine(_CoroutineAttackMediumEnemy);
        if (_CoroutineAttackBoss != null)
            StopCoroutine(_CoroutineAttackBoss);
        if (nearestIndex > -1)
        {
            if (EnemyInRange[nearestIndex] != null && EnemyInRange[nearestIndex].activeSelf)
            {
                EndPos.parent = EnemyInRange[nearestIndex].transform;
                EndPos.localPosition = Vector3.zero;
            }
            else
            {
                SetDefaultEndPoint();
            }
            // A target above y 5 still gets the beam end attached but no attack starts; at y 6 the
            // beam is drawn with no damage.
            if (EnemyInRange[nearestIndex].transform.position.y > 5)
            {
                return;
            }
            // Unity cannot start a coroutine on an inactive object, so the method stops here if it
            // was reached while disabled.
            if (!gameObject.activeSelf)
                return;
            // The component checks run in order: Enemy first, then MediumEnemyManager, and
            // otherwise the target is handled as a boss point whose parentBoss holds the health.
            if (EnemyInRange[nearestIndex].GetComponent<Enemy>() != null)
            {
                _CoroutineAttackEnemy = AttackEnemy(EnemyInRange[nearestIndex]);
                StartCoroutine(_CoroutineAttackEnemy);
                return;
            }
            if (EnemyInRange[nearestIndex].GetComponent<MediumEnemyManager>() != null)
            {
                _CoroutineAttackMediumEnemy = AttackMediumEnemy(EnemyInRange[nearestIndex]);
                StartCoroutine(_CoroutineAttackMediumEnemy);
                return;
            }
            if (EnemyInRange[nearestIndex].GetComponent<BossPointManager>().parentBoss.GetComponent<HealthBossManager>() != null)
            {
                _CoroutineAttackBoss = AttackBoss(EnemyInRange[nearestIndex].GetComponent<BossPointManager>().parentBoss);
                StartCoroutine(_CoroutineAttackBoss);
                return;
            }
        }
        else
        {
            SetDefaultEndPoint();
        }
    }

    /// <summary>
    /// Uses the same nearest-target search, but stops only the medium attack, always starts
    /// AttackMediumEnemy, skips the height check and leaves the timer alone.
    /// </summary>
    void CheckMediumEnemyNeareat()
    {
        // check distance
        var nearestDistance = 100f;
        float enemyDistance = 0;
        int nearestIndex = -1;
        // remove not active
        for (int i = EnemyInRange.Count - 1; i >= 0; i--)
        {
            if (!EnemyInRange[i].activeSelf)
            {
                EnemyInRange.RemoveAt(i);
            }
        }
        for (int i = 0; i < EnemyInRange.Count; i++)
        {
            enemyDistance = Vector2.Distance(EnemyInRange[i].transform.position, transform.position);
            if (enemyDistance <= nearestDistance)
            {
                nearestIndex = i;
                nearestDistance = enemyDistance;
            }
        }
        if (_CoroutineAttackMediumEnemy != null)
            StopCoroutine(_CoroutineAttackMediumEnemy);
        if (nearestIndex > -1)
        {
            if (EnemyInRange[nearestIndex] != null && EnemyInRange[nearestIndex].activeSelf)
            {
                EndPos.parent = EnemyInRange[nearestIndex].transform;
                EndPos.localPosition = Vector3.zero;
            }
            else
            {
                SetDefaultEndPoint();
            }
            _CoroutineAttackMediumEnemy = AttackMediumEnemy(EnemyInRange[nearestIndex]);
            StartCoroutine(_CoroutineAttackMediumEnemy);
        }
        else
        {
            SetDefaultEndPoint();
        }
    }
    /// <summary>
    /// Parents EndPos under defaultPos at zero offset, so while idle the beam end rides along with
    /// that point.
    /// </summary>
    public void SetDefaultEndPoint()
    {
        EndPos.parent = defaultPos;
        EndPos.localPosition = Vector3.zero;
    }
    System.Collections.IEnumerator AttackMediumEnemy(GameObject _enemy)
    {
        MediumEnemyManager _enemyClass = _enemy.GetComponent<MediumEnemyManager>();
        while (true)
        {
            // A 0.061 s wait gives about 16.4 hits per second, so with a Damage of 10 a target
            // loses about 164 health per second.
            yield return new WaitForSeconds(0.061f);

            if (_enemy == null || !_enemy.activeSelf)
            {
                SetDefaultEndPoint();
                EnemyInRange.Remove(_enemy);
                CheckEnemyNeareat();
                yield break;
            }
            _enemyClass.DecreaseHealth(m_thunder.Damage);

        }
    }
    System.Collections.IEnumerator AttackEnemy(GameObject _enemy)
    {
        Enemy _enemyClass = _enemy.GetComponent<Enemy>();
        while (true)
        {
            yield return new WaitForSeconds(0.061f);
            // Enemy is checked both before and after each hit, so one killed by this hit is
            // dropped right away and not after another wait.
            if (_enemy == null)
            {
                SetDefaultEndPoint();
                EnemyInRange.Remove(_enemy);
                CheckEnemyNeareat();
                yield break;
            }
            _enemyClass.DecreaseHealth(m_thunder.Damage);

            if (_enemy == null || !_enemy.activeSelf)
            {
                SetDefaultEndPoint();
                EnemyInRange.Remove(_enemy);
                CheckEnemyNeareat();
                yield break;
            }
        }
    }
    System.Collections.IEnumerator AttackBoss(GameObject _enemy)
    {
        HealthBossManager _enemyClass = _enemy.GetComponent<HealthBossManager>();
        while (true)
        {
            yield return new WaitForSeconds(0.061f);

            // Damage is applied before the health check; once Health reaches 0 or less the boss
            // point is destroyed and the weapon retargets.
            _enemyClass.DecreaseHealthBoss(m_thunder.Damage);
            if (_enemyClass.Health <= 0)
            {
                SetDefaultEndPoint();
                _enemyClass.DestroyBossPoint();
                CheckEnemyNeareat();
                yield break;
            }
        }
    }
}
