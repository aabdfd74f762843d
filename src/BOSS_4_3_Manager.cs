/*
 * Runs a boss that descends from above, sways between x = -0.8 and 0.8 and swaps attack loops as
 * its health falls. Each attack is a looping coroutine whose handle is kept in a field, so
 * DecreaseHealth can stop one loop and start another at each threshold. Lasers give way to homing
 * missiles, normal shots give way to a dash that fires bullet rings, and homing missiles stop
 * while the dash loop adds random missile bursts. moveSpeed and target_point are shared by every
 * mover and by SpawnExplosion, which is why the dash loop stops coroutineMove before it moves.
 * Death stops all loops and shows the win screen after three seconds.
 */
using System.Collections;
using UnityEngine;

public class BOSS_4_3_Manager : MonoBehaviour
{
    Transform m_transform;
    Vector3 target_point = Vector3.zero;
    float moveSpeed = 1.5f;
    int Health = 50000;
    bool isDead;
    CameraController cameraController;
    /// <summary>
    /// Phase counter from 0 to 3. DecreaseHealth raises it once per threshold (42000, 30000,
    /// 20000), and the dash loop reads it to add random missiles from phase 3.
    /// </summary>
    int StateBoss = 0;
    TimeManager timeManager;
    public GameObject spriteMask;
    public GameObject prefab_explosion;
    public GameObject prefab_spark;
    private Player m_player;
    public SpawnCoin _spawnCoin;
    public GameObject electricEffect;

    /// <summary>
    /// Handle of the running sway coroutine. The dash loop stops it, then stores the one it
    /// restarts, so the next stop hits the live instance.
    /// </summary>
    private Coroutine coroutineMove;
    private Coroutine coroutineShootNormal;
    private Coroutine coroutineLaser;
    private Coroutine coroutineHomingMissile;
    private Coroutine coroutineRadiateShoot;

    private Coroutine coroutineRandomMissile;
    public GameObject prefab_bullet_normal;
    public Transform fire_point_normal1;
    public Transform fire_point_normal2;
    public ParticleSystem laser_spark_1;
    public ParticleSystem laser_spark_2;
    public Transform weapon_laser_1;
    public Transform weapon_laser_2;
    public GameObject bullet_laser;
    public Transform spawnMissile1;
    public Transform spawnMissile2;
    public GameObject HomingMissile;
    public GameObject RandomMissileLeft;
    public GameObject RandomMissileRight;

    //stage 3
    public GameObject prefab_bullet_around;
    public Transform firepoint_around;
    private HealthBossManager healthManager;
    void Awake()
    {
        m_transform = transform;
        healthManager = GetComponent<HealthBossManager>();
        cameraController = Camera.main.GetComponent<CameraController>();
        StartCoroutine(beginBoss());
    }
    void Start()
    {
        timeManager = GameObject.Find("TimeManager").GetComponent<TimeManager>();
        m_player = GameObject.FindWithTag(Tags.player).GetComponent<Player>();
    }

    /// <summary>
    /// In Unity, disabling only the component leaves its coroutines running, so they are stopped
    /// here as well.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// Movement and attacks begin after the entrance completes. The sway handle is kept so the dash
    /// loop can stop it.
    /// </summary>
    IEnumerator beginBoss()
    {
        yield return threadAppear();
        coroutineMove = StartCoroutine(threadChangePosition());
        StartCoroutine(ShootManager());
    }

    IEnumerator threadAppear()
    {
        // Each frame covers moveSpeed * deltaTime of the remaining gap, easing in and stopping 0.2
        // units short.
        m_transform.position = new Vector2(0, 8);
        target_point = new Vector3(0, 2.5f, 0);
        while (Vector3.Distance(m_transform.position, target_point) > 0.2f)
        {
            m_transform.position = Vector3.Lerp(m_transform.position, target_point, moveSpeed * Time.deltaTime);
            yield return null;
        }
    }
    /// <summary>
    /// Sways between x = -0.8 and 0.8 at y 2.5, flipping the target when within 0.2 of it. It also
    /// sets moveSpeed to 0.5, which is how the dash loop returns to normal speed after restarting
    /// it.
    /// </summary>
    IEnumerator threadChangePosition()
    {
        float pos_x = -0.8f;
        target_point = new Vector3(pos_x, 2.5f, 0);
        moveSpeed = 0.5f;
        while (true)
        {
            if (Vector3.Distance(m_transform.position, target_point) < 0.2f)
            {
                pos_x = -pos_x;
                target_point = new Vector3(pos_x, 2.5f, 0);
            }
            m_transform.position = Vector3.MoveTowards(m_transform.position, target_point, moveSpeed * Time.deltaTime);
            yield return null;
        }
    }
    void DecreaseHealth()
    {
        // Health is copied from HealthBossManager first, so every threshold below tests the
        // current value.
        Health = healthManager.Health;
        if (!spriteMask.activeSelf)
        {
            spriteMask.SetActive(true);
        }
        // Phase 1 ends the laser loop and starts homing missiles. Each branch needs the previous
        // StateBoss, and the checks run in order, so a call that finds Health below several
        // thresholds enters each phase in turn.
        if (Health < 42000 && StateBoss == 0)
        {
            SoundManager.Play(Tags.audio_explosionboss);
            _spawnCoin._spawnCoin(0, 10, m_transform.position);
            _spawnCoin._spawnCoin(1, 10, m_transform.position);
            _spawnCoin._spawnCoin(2, 10, m_transform.position);
            cameraController.ShakeCamera();
            StartCoroutine(SpawnExplosion(false));
            StateBoss++;
            // This handle is null when the phase is reached before ShootManager has run, because
            // the laser loop is then never started.
            if (coroutineLaser != null)
            {
                StopCoroutine(coroutineLaser);
            }
            coroutineHomingMissile = StartCoroutine(threadMissileHoming());

        }
        // Phase 2 turns on the electric effect, ends the normal shots and starts the dash-and-ring
        // loop.
        if (Health < 30000 && StateBoss == 1)
        {
            electricEffect.SetActive(true);
            SoundManager.Play(Tags.audio_explosionboss);
            _spawnCoin._spawnCoin(0, 10, m_transform.position);
            _spawnCoin._spawnCoin(1, 10, m_transform.position);
            _spawnCoin._spawnCoin(2, 10, m_transform.position);
            cameraController.ShakeCamera();
            StartCoroutine(SpawnExplosion(false));
            StateBoss++;
            StopCoroutine(coroutineShootNormal);
            coroutineRadiateShoot = StartCoroutine(moveFastAndRadiateshoot());

        }
        // Phase 3 stops the homing missiles. Their handle was set by the phase-1 branch, which
        // StateBoss forces to run first. From now on the dash loop also fires random missiles.
        if (Health < 20000 && StateBoss == 2)
        {
            SoundManager.Play(Tags.audio_explosionboss);
            _spawnCoin._spawnCoin(0, 10, m_transform.position);
            _spawnCoin._spawnCoin(1, 10, m_transform.position);
            _spawnCoin._spawnCoin(2, 10, m_transform.position);
            cameraController.ShakeCamera();
            StartCoroutine(SpawnExplosion(false));
            StateBoss++;
            StopCoroutine(coroutineHomingMissile);

        }
        // StopAllCoroutines ends every movement and attack loop. SpawnExplosion starts afterwards
        // so it is not stopped; it deactivates the boss at 2.5 s, and NextLevel runs at 3 s. Both
        // delays count scaled time.
        if (Health <= 0 && !isDead)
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
            Invoke("NextLevel", 3);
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
    /// Zeroing moveSpeed freezes whichever mover is running, including a dash, for the 2.5 s of
    /// spark and explosion. The restored 0.5 means an interrupted dash finishes at sway speed.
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
            moveSpeed = 0.5f;
        }
    }

    /// <summary>
    /// Starts normal shots and, while phase 1 has not begun during the entrance, lasers side by
    /// side and returns; DecreaseHealth stops and starts loops from then on.
    /// </summary>
    IEnumerator ShootManager()
    {
        coroutineShootNormal = StartCoroutine(threadShootNormal());
        if (StateBoss == 0)
        {
            coroutineLaser = StartCoroutine(threadShootLaser());
        }
        yield return null;

    }
    /// <summary>
    /// Alternates the two fire points over four bursts of 0.6 s each (4 × 0.1 + 0.2), then rests 5
    /// s: 64 bullets per 7.4 s cycle.
    /// </summary>
    IEnumerator threadShootNormal()
    {
        WaitForSeconds delay = new WaitForSeconds(5);
        while (true)
        {
            yield return StartCoroutine(ShootNormal(true));
            yield return StartCoroutine(ShootNormal(false));
            yield return StartCoroutine(ShootNormal(true));
            yield return StartCoroutine(ShootNormal(false));
            yield return delay;
        }
    }
    /// <summary>
    /// true selects fire_point_normal1 and false selects fire_point_normal2. Each of the 4 rounds
    /// fans four bullets at ±10° and ±30° around that point's z rotation; at 270° they leave at
    /// 280, 260, 300 and 240.
    /// </summary>
    IEnumerator ShootNormal(bool isRight)
    {
        WaitForSeconds delay = new WaitForSeconds(0.1f);
        int roundsLeft = 4;
        while (roundsLeft > 0)
        {
            roundsLeft--;
            if (isRight)
            {
                SoundManager.Play(Tags.audio_shoot);
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal1.position, Quaternion.Euler(0, 0, fire_point_normal1.rotation.eulerAngles.z + 10));
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal1.position, Quaternion.Euler(0, 0, fire_point_normal1.rotation.eulerAngles.z - 10));
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal1.position, Quaternion.Euler(0, 0, fire_point_normal1.rotation.eulerAngles.z + 30));
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal1.position, Quaternion.Euler(0, 0, fire_point_normal1.rotation.eulerAngles.z - 30));
            }
            else
            {
                SoundManager.Play(Tags.audio_shoot);
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal2.position, Quaternion.Euler(0, 0, fire_point_normal2.rotation.eulerAngles.z + 10));
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal2.position, Quaternion.Euler(0, 0, fire_point_normal2.rotation.eulerAngles.z - 10));
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal2.position, Quaternion.Euler(0, 0, fire_point_normal2.rotation.eulerAngles.z + 30));
                SimplePool.Spawn(prefab_bullet_normal, fire_point_normal2.position, Quaternion.Euler(0, 0, fire_point_normal2.rotation.eulerAngles.z - 30));
            }

            yield return delay;
        }
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Each ShootLaser takes 0.55 s (0.15 + 0.1 + 0.3), so a right-left pair plus the 3 s rest
    /// repeats every 4.1 s.
    /// </summary>
    IEnumerator threadShootLaser()
    {
        WaitForSeconds delay = new WaitForSeconds(3f);
        while (true)
        {
            yield return ShootLaser(true);
            yield return ShootLaser(false);
            yield return delay;
        }
    }
    /// <summary>
    /// Plays the side's spark first. 0.15 s later it fires two laser bullets 0.1 s apart, at 0.06
    /// left and then 0.06 right of the spark, each aligned to that weapon's rotation.
    /// </summary>
    IEnumerator ShootLaser(bool isRight)
    {
        if (isRight)
        {
            laser_spark_1.Play();
            yield return new WaitForSeconds(0.15f);
            SoundManager.instance.PlayEnemyShot2();
            SimplePool.Spawn(bullet_laser, laser_spark_1.transform.position + Vector3.left * 0.06f, weapon_laser_1.rotation);
            yield return new WaitForSeconds(0.1f);
            SoundManager.instance.PlayEnemyShot2();
            SimplePool.Spawn(bullet_laser, laser_spark_1.transform.position + Vector3.right * 0.06f, weapon_laser_1.rotation);
        }
        else
        {
            laser_spark_2.Play();
            yield return new WaitForSeconds(0.15f);
            SoundManager.instance.PlayEnemyShot2();
            SimplePool.Spawn(bullet_laser, laser_spark_2.transform.position + Vector3.left * 0.06f, weapon_laser_2.rotation);
            yield return new WaitForSeconds(0.1f);
            SoundManager.instance.PlayEnemyShot2();
            SimplePool.Spawn(bullet_laser, laser_spark_2.transform.position + Vector3.right * 0.06f, weapon_laser_2.rotation);
        }

        yield return new WaitForSeconds(0.3f);
    }
    /// <summary>
    /// The 1.5 s waits at the end of one pass and the start of the next run back to back, so volley
    /// groups are 3 s apart. Each group is four alternating volleys taking 2.6 s.
    /// </summary>
    IEnumerator threadMissileHoming()
    {
        WaitForSeconds delay = new WaitForSeconds(1.5f);
        while (true)
        {
            yield return delay;
            yield return ShootMissile(true);
            yield return ShootMissile(false);
            yield return ShootMissile(true);
            yield return ShootMissile(false);
            yield return delay;
        }
    }
    /// <summary>
    /// Each volley is three homing missiles, at the spawn point's angle and ±20°. true uses
    /// spawnMissile1 and false uses spawnMissile2; 0.65 s follows each volley.
    /// </summary>
    IEnumerator ShootMissile(bool isRight)
    {
        if (isRight)
        {
            SoundManager.Play(Tags.audio_missile);
            SimplePool.Spawn(HomingMissile, spawnMissile1.position, Quaternion.Euler(0, 0, spawnMissile1.rotation.eulerAngles.z));
            SimplePool.Spawn(HomingMissile, spawnMissile1.position, Quaternion.Euler(0, 0, spawnMissile1.rotation.eulerAngles.z + 20));
            SimplePool.Spawn(HomingMissile, spawnMissile1.position, Quaternion.Euler(0, 0, spawnMissile1.rotation.eulerAngles.z - 20));
        }
        else
        {
            SoundManager.Play(Tags.audio_missile);
            SimplePool.Spawn(HomingMissile, spawnMissile2.position, Quaternion.Euler(0, 0, spawnMissile2.rotation.eulerAngles.z));
            SimplePool.Spawn(HomingMissile, spawnMissile2.position, Quaternion.Euler(0, 0, spawnMissile2.rotation.eulerAngles.z + 20));
            SimplePool.Spawn(HomingMissile, spawnMissile2.position, Quaternion.Euler(0, 0, spawnMissile2.rotation.eulerAngles.z - 20));
        }
        yield return new WaitForSeconds(0.65f);
    }
    /// <summary>
    /// Waits one frame and plays a single missile sound, then runs both sides' bursts in parallel
    /// without waiting for them.
    /// </summary>
    IEnumerator threadRandomMissile()
    {
        yield return null;
        SoundManager.Play(Tags.audio_missile);
        StartCoroutine(ShootRandomMissile(true));
        StartCoroutine(ShootRandomMissile(false));
    }
    /// <summary>
    /// Fires nine missiles 0.1 s apart from one side, so both sides together release 18 in about
    /// 0.9 s. The right prefab leaves from spawnMissile1 and the left from spawnMissile2.
    /// </summary>
    IEnumerator ShootRandomMissile(bool isRight)
    {
        WaitForSeconds delay = new WaitForSeconds(0.1f);
        for (int i = 0; i < 9; i++)
        {
            if (isRight)
            {
                SimplePool.Spawn(RandomMissileRight, spawnMissile1.position, Quaternion.Euler(0, 0, spawnMissile1.rotation.eulerAngles.z));
            }
            else
            {
                SimplePool.Spawn(RandomMissileLeft, spawnMissile2.position, Quaternion.Euler(0, 0, spawnMissile2.rotation.eulerAngles.z));
            }
            yield return delay;
        }
        yield return null;
    }
    /// <summary>
    /// Every 5 s the sway stops and the boss dashes at speed 3 to x = -1 and fires two ring sets.
    /// It then dashes to x = 1, fires two more and restarts the sway. The dash stops within 0.02,
    /// much tighter than the sway's 0.2, so the rings fire from the end points.
    /// </summary>
    IEnumerator moveFastAndRadiateshoot()
    {
        WaitForSeconds delay = new WaitForSeconds(5f);
        while (true)
        {
            yield return delay;
            // Stops the sway so it cannot overwrite target_point and moveSpeed during the dash.
            StopCoroutine(coroutineMove);
            float pos_x = -1f;
            target_point = new Vector3(pos_x, 2.5f, 0);
            moveSpeed = 3f;
            while (Vector3.Distance(m_transform.position, target_point) > 0.02f)
            {
                m_transform.position = Vector3.MoveTowards(m_transform.position, target_point, moveSpeed * Time.deltaTime);
                yield return null;
            }
            yield return  coroutineShootAround(0);
            yield return  coroutineShootAround(15);
            // Flips pos_x to 1; yielding the resulting float only waits one frame.
            yield return pos_x= -pos_x;
            target_point = new Vector3(pos_x, 2.5f, 0);
            while (Vector3.Distance(m_transform.position, target_point) > 0.02f)
            {
                m_transform.position = Vector3.MoveTowards(m_transform.position, target_point, moveSpeed * Time.deltaTime);
                yield return null;
            }
            yield return  coroutineShootAround(0);
             yield return coroutineShootAround(15);
            // Restarting the sway resets moveSpeed to 0.5. Its handle is stored so the next
            // cycle's StopCoroutine reaches it.
            coroutineMove=StartCoroutine(threadChangePosition());
            // From phase 3, the random missiles launch 2 s after the dash and run on their own
            // while the next 5 s wait begins.
            if (StateBoss >= 3)
            {
                yield return new WaitForSeconds(2);
                coroutineRandomMissile = StartCoroutine(threadRandomMissile());
            }

        }
    }

    /// <summary>
    /// Fires three rings 5° apart (offset, +5, +10) over 0.7 s. Called with 0 and then 15, the six
    /// rings cover every 5° step, 72 bullets in all.
    /// </summary>
    IEnumerator coroutineShootAround(int angleOffset){
         ShootAround(angleOffset);
        yield return new WaitForSeconds(0.1f);
         ShootAround(5 + angleOffset);
        yield return new WaitForSeconds(0.1f);
         ShootAround(10 + angleOffset);
        yield return new WaitForSeconds(0.5f);
    }
    /// <summary>
    /// Twelve bullets 30° apart make a full circle starting at angles.
    /// </summary>
    void ShootAround(int angles)
    {
        SoundManager.instance.PlayEnemyShot3();
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,angles));
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,30+angles));
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,60+angles));

        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,90+angles));
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,120+angles));

        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,150+angles));
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,180+angles));
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,210+angles));

        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,240+angles));
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,270+angles));
        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,300+angles));

        SimplePool.Spawn(prefab_bullet_around, firepoint_around.position, Quaternion.Euler(0,0,330+angles));
    }
}
