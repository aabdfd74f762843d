/*
 * Runs a boss that slides down from above, then sways left and right while its attacks grow with
 * its damage phase. DecreaseHealth copies health from HealthBossManager and advances StateBoss
 * through four thresholds, each paying out coins, shaking the camera and starting an explosion;
 * ShootManager reads StateBoss on every pass to decide which attacks to add. moveSpeed is shared
 * by the movement coroutines and SpawnExplosion, which freezes the boss during each explosion.
 * Death stops every coroutine, deactivates the boss and calls Player.ShowWin three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BOOS_4_Manager : MonoBehaviour
{
    Transform m_transform;
    Vector3 target_point = Vector3.zero;
    float moveSpeed = 1.5f;
    /// <summary>
    /// Overwritten from HealthBossManager at the start of each DecreaseHealth call, before any
    /// threshold is tested.
    /// </summary>
    int Health=50000;
    bool isDead;
    CameraController cameraController;
    /// <summary>
    /// Damage phase from 0 to 4; it rises by one as health drops below 42000, 32000, 26000 and
    /// 22000, and ShootManager adds one attack per phase.
    /// </summary>
    int StateBoss=0;
    TimeManager timeManager;
    public GameObject spriteMask;
    public GameObject prefab_explosion;
    public GameObject prefab_spark;
    private Player m_player;
    public LevelData _levelData;
    public TailManager _tailManager;
    public Transform spawnChildPoint;
    public GameObject prefab_bullet_normal;
    public Transform fire_point_normal1;
    public Transform fire_point_normal2;   
    public BossFire[] _bossFires;
    public BossMissileController[] _bossMissile;
    public LevelManager m_levelmanager;
    public SpawnCoin _spawnCoin;
    /// <summary>
    /// Pause before each phase attack in a ShootManager pass.
    /// </summary>
    float delayShootWave = 0.3f;

    private HealthBossManager healthManager;
    void Awake()
    {
        m_transform = transform;
        cameraController = Camera.main.GetComponent<CameraController>();
        StartCoroutine(beginBoss());
         healthManager =GetComponent<HealthBossManager>();
    }
    void Start()
    {
        timeManager =GameObject.Find("TimeManager").GetComponent<TimeManager>();
        m_player = GameObject.FindWithTag(Tags.player).GetComponent<Player>();
    }
    /// <summary>
    /// Movement and shooting start only once the entrance has finished, so the boss fires nothing
    /// while descending.
    /// </summary>
    IEnumerator beginBoss()
    {
        yield return threadAppear();
        StartCoroutine(threadChangePosition());
        StartCoroutine(ShootManager());
    }
    IEnumerator threadAppear()
    {
        m_transform.position = new Vector2(0, 8);
        target_point = new Vector3(0, 2.5f, 0);
        // Each frame covers a fixed share of the remaining gap: 1.5 × 0.02 (the default fixed
        // step) = 3%. The boss therefore slows as it nears y 2.5 and stops once it is within 0.2.
        while (Vector3.Distance(m_transform.position, target_point) > 0.2f)
        {
            m_transform.position = Vector3.Lerp(m_transform.position, target_point, moveSpeed * Time.fixedDeltaTime);
            yield return null;
        }
    }
    IEnumerator threadChangePosition()
    {
        // Sways forever between x = -1.2 and 1.2 at y 2.5, flipping the target when within 0.2 of
        // it. The 0.65 speed set here is the value SpawnExplosion restores after each pause.
        float pos_x = -1.2f;
        target_point = new Vector3(pos_x, 2.5f, 0);
        moveSpeed = 0.65f;
        while (true)
        {
            if (Vector3.Distance(m_transform.position, target_point) < 0.2f)
            {
                pos_x = -pos_x;
                target_point = new Vector3(pos_x, 2.5f, 0);
            }
            m_transform.position = Vector3.MoveTowards(m_transform.position, target_point, moveSpeed * Time.fixedDeltaTime);
            yield return null;
        }
    }
    void DecreaseHealth()
    {
        Health = healthManager.Health;
        if (!spriteMask.activeSelf)
        {
            spriteMask.SetActive(true);
        }
        // Each threshold fires once because it also needs the matching StateBoss. The checks run
        // in order, so a call that finds Health below several thresholds passes through each of
        // those phases in turn.
        if (Health < 42000&&StateBoss==0)
        {
            SoundManager.Play(Tags.audio_explosionboss);
            _spawnCoin._spawnCoin(0, 10, m_transform.position);
            _spawnCoin._spawnCoin(1, 10, m_transform.position);
            _spawnCoin._spawnCoin(2, 10, m_transform.position);
             cameraController.ShakeCamera();
            StartCoroutine(SpawnExplosion(false));
            StateBoss++;
           
        }
         if (Health < 32000&&StateBoss==1)
        {
            SoundManager.Play(Tags.audio_explosionboss);
             _spawnCoin._spawnCoin(0, 10, m_transform.position);
            _spawnCoin._spawnCoin(1, 10, m_transform.position);
            _spawnCoin._spawnCoin(2, 10, m_transform.position);
             cameraController.ShakeCamera();
            StartCoroutine(SpawnExplosion(false));
            StateBoss++;
        }
         if (Health < 26000&&StateBoss==2)
        {
            SoundManager.Play(Tags.audio_explosionboss);
             _spawnCoin._spawnCoin(0, 10, m_transform.position);
            _spawnCoin._spawnCoin(1, 10, m_transform.position);
            _spawnCoin._spawnCoin(2, 10, m_transform.position);
             cameraController.ShakeCamera();
            StartCoroutine(SpawnExplosion(false));
            StateBoss++;
        }
         if (Health < 22000&&StateBoss==3)
        {
            SoundManager.Play(Tags.audio_explosionboss);
             _spawnCoin._spawnCoin(0, 10, m_transform.position);
            _spawnCoin._spawnCoin(1, 10, m_transform.position);
            _spawnCoin._spawnCoin(2, 10, m_transform.position);
           
             cameraController.ShakeCamera();
            StartCoroutine(SpawnExplosion(false));
            StateBoss++;
        }
        // StopAllCoroutines ends movement and every attack loop. SpawnExplosion is started
        // afterwards so it keeps running and deactivates the boss at 2.5 s. CancelInvoke clears
        // any pending Invoke so only NextLevel at 3 s remains.
        if (Health < 0 && !isDead)
        {
            isDead = true;
            StopAllCoroutines();
            SoundManager.Play(Tags.audio_explosionboss);
            _spawnCoin._spawnCoin(0, 20, m_transform.position);
            _spawnCoin._spawnCoin(1, 20, m_transform.position);
            _spawnCoin._spawnCoin(2, 20, m_transform.position);
            cameraController.ShakeCamera();
            timeManager.SlowMotion();
            StartCoroutine(SpawnExplosion(true));
            CancelInvoke();
            Invoke("NextLevel",3);
        }
    }
    void NextLevel()
    {
        m_player.ShowWin();
    }
    void RestoreColor()
    {
        spriteMask.SetActive(false);
    }
    /// <summary>
    /// Zeroing moveSpeed freezes the sway. The spark shows at once and the explosion 0.5 s later.
    /// After 2 more seconds it either deactivates the boss or restores the sway speed.
    /// </summary>
    IEnumerator SpawnExplosion(bool dead)
    {
        moveSpeed = 0;
        SimplePool.Spawn(prefab_spark, this.transform.position, Quaternion.Euler(-90, 0, 0));
        yield return new WaitForSeconds(0.5f);
        SimplePool.Spawn(prefab_explosion, this.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(2f);
        if (dead)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
             moveSpeed = 0.65f;
        }
    }
    /// <summary>
    /// Normal shots run alongside for the whole fight. Each pass adds, in sequence and each run to
    /// completion, the tail volley from phase 1, child spawns from phase 2, side fire from phase 3
    /// and homing missiles from phase 4, then rests 1.5 s.
    /// </summary>
    IEnumerator ShootManager()
    {
        StartCoroutine(threadShootNormal());
        int turnCountChild = 0;
        while (true)
        {
            if (StateBoss >= 1)
            {
                yield return new WaitForSeconds(delayShootWave);
                yield return TailShoot();
            }
            if (StateBoss >= 2)
            {
                // Children spawn on every third pass. The counter is set to 3 and the decrement
                // below gives 2, 1, 0 on later passes. Before phase 2 the clamp holds it at 0.
                if (turnCountChild == 0)
                {
                    turnCountChild = 3;
                    yield return new WaitForSeconds(1f);
                    yield return threadSpawnChild();
                }
            }
            turnCountChild--;
            turnCountChild=Mathf.Clamp(turnCountChild,0,3);
             if (StateBoss >= 3)
            {
                yield return new WaitForSeconds(delayShootWave);
                yield return threadFire();
            }
             if (StateBoss >= 4)
            {
                yield return new WaitForSeconds(delayShootWave);
                yield return threadMissileHoming();
            }
            yield return new WaitForSeconds(1.5f);
        }
    }
    /// <summary>
    /// Three bursts of about 1 s each (5 × 0.1 + 0.5) and a 5 s rest give 30 bullets per 8 s cycle.
    /// </summary>
    IEnumerator threadShootNormal()
    {
        while (true)
        {
            yield return StartCoroutine(ShootNormal());
            yield return StartCoroutine(ShootNormal());
            yield return StartCoroutine(ShootNormal());
            yield return new WaitForSeconds(5);
        }
    }
    IEnumerator ShootNormal()
    {
        WaitForSeconds delay = new WaitForSeconds(0.1f);
        int shotsLeft = 5;
        while (shotsLeft > 0)
        {
            shotsLeft--;
            SoundManager.instance.PlayEnemyShot3();
            SimplePool.Spawn(prefab_bullet_normal, fire_point_normal1.position, fire_point_normal1.rotation);
            SimplePool.Spawn(prefab_bullet_normal, fire_point_normal2.position, fire_point_normal2.rotation);
            yield return delay;
        }
         yield return new WaitForSeconds(0.5f);
    }
    /// <summary>
    /// Three tail volleys 1.8 s apart, about 3.6 s in all.
    /// </summary>
    IEnumerator TailShoot(){
        _tailManager.tailFire();
        yield return new WaitForSeconds(1.8f);
        _tailManager.tailFire();
        yield return new WaitForSeconds(1.8f);
        _tailManager.tailFire();
    }
    /// <summary>
    /// Starts both side fires and holds this ShootManager pass for 3.5 s plus one frame.
    /// </summary>
    IEnumerator threadFire(){
        _bossFires[0].StartFire();
        _bossFires[1].StartFire();
        yield return new WaitForSeconds(3.5f);
        yield return null; 
    }
     /// <summary>
     /// Opens the tail and releases 5 to 7 children (the int Random.Range excludes 8) at
     /// spawnChildPoint, 0.5 s apart, then closes the tail.
     /// </summary>
     IEnumerator threadSpawnChild(){
        _tailManager.tailOpen();
        yield return new WaitForSeconds(0.2f);
        int childrenLeft=Random.Range(5,8);
        while(childrenLeft>0){
            GameObject m_enemy=SimplePool.Spawn(_levelData.EnemyPrefabs[1],spawnChildPoint.position,Quaternion.identity);
            var enemyClass=m_enemy.GetComponent<Enemy>();
            enemyClass._levelmanager=m_levelmanager;
            // Marks the spawn as a boss child and sets its health to startHealth, so every child
            // starts full.
            enemyClass.isChildBoss=true;
            enemyClass.Health=enemyClass.startHealth;
            enemyClass.FlyRandom();
            childrenLeft--;
            yield return new WaitForSeconds(0.5f);
        }
        _tailManager.tailClose();
        yield return null;
    }
    /// <summary>
    /// Fires both launchers twice and calls PrepareMissible 1 s after each StartFire; 0.5 s
    /// separates the first prepare from the second fire.
    /// </summary>
    IEnumerator threadMissileHoming(){
        _bossMissile[0].StartFire();
        _bossMissile[1].StartFire();
        yield return new WaitForSeconds(1f);
        _bossMissile[0].PrepareMissible();
        _bossMissile[1].PrepareMissible();
        yield return new WaitForSeconds(0.5f);
         _bossMissile[0].StartFire();
        _bossMissile[1].StartFire();
        yield return new WaitForSeconds(1f);
        _bossMissile[0].PrepareMissible();
        _bossMissile[1].PrepareMissible();
        yield return null;
    }
}
