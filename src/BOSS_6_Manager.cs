/*
 * Runs a multi-stage boss fight driven by health thresholds and DOTween paths. MoveToOrbit flies a
 * one-off orbit whose completion calls ReturnNormalMoving. That method either chains the next
 * orbit or settles into an endless loop between the two MainWave points. DecreaseHealth reads the
 * shared health value and moves StateBoss up one stage per threshold crossed. Each stage swaps the
 * active weapon sets and spawns explosions and coins, and the third stage starts the laser
 * sequence, which returns through orbits 1 and 2. Stage changes call DOKill before starting new
 * movement, so an old path never keeps running alongside a new one.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class BOSS_6_Manager : MonoBehaviour
{
    private Transform m_transform;
    /// <summary>
    /// Stage counter: 0 at start, 1 below 75000 health, 2 below 60000, 3 when the laser stage
    /// begins, and 4 once orbit 2 has started. The code only ever increments it.
    /// </summary>
    int StateBoss;
    /// <summary>
    /// Keeps the death branch of DecreaseHealth from running more than once.
    /// </summary>
    bool isDead;
    public GameObject spriteMask;
    private CameraController cameraController;
    private TimeManager timeManager;
    public GameObject prefab_explosion;
    public GameObject prefab_spark;
    public SpawnCoin _spawnCoin;

    [SerializeField] List<Animator> _LegBossAnimator = new List<Animator>();
    [SerializeField] Animator _claw1, _claw2, _tail;
    [SerializeField] List<DOTweenPath> listOrbit;

    public GameObject[] WaveWeapons, HomingWeapons, Weapon2s, DiffuseWeapons;
    public BomWeaponController bomWeapon;
    public HealthBossManager healthManager;
    public GameObject partEnergyLaser, Laser, LaserEffect;
    Player _player;
    /// <summary>
    /// Overwritten from healthManager at the top of DecreaseHealth before any read, so the starting
    /// value here is never compared.
    /// </summary>
    private int Health = 90000;
    /// <summary>
    /// The two endpoints of the looping patrol; with closePath the CatmullRom path runs back to its
    /// first point each lap.
    /// </summary>
    Vector3[] MainWave = new Vector3[2];
    DiffuseWeapon_boss6[] diffuWeaponControllers = new DiffuseWeapon_boss6[2];

    public GameObject healthBar;

    void Awake()
    {
        m_transform = transform;
        _player = GameObject.FindWithTag(Tags.player).GetComponent<Player>();
        cameraController = Camera.main.GetComponent<CameraController>();
        timeManager = GameObject.Find("TimeManager").GetComponent<TimeManager>();

        // DiffuseWeapons needs at least two entries; the controllers are cached so
        // ReturnNormalMoving can set bIncreasePower without a lookup.
        diffuWeaponControllers[0] = DiffuseWeapons[0].GetComponent<DiffuseWeapon_boss6>();
        diffuWeaponControllers[1] = DiffuseWeapons[1].GetComponent<DiffuseWeapon_boss6>();

        MainWave[0] = new Vector3(-2, 3, 0);
        MainWave[1] = new Vector3(2, 3, 0);
    }

    void OnEnable()
    {
        healthBar.SetActive(true);
    }

    void Start()
    {
        MoveToOrbit(0, 1);
        // Weapons come online 2 s after orbit 0 starts; the CancelInvoke calls at stage 3 and at
        // death drop this if it is still pending.
        Invoke("Appear", 2);
    }

    void Update()
    {
    }

    IEnumerator Threat_Boss_Idle()
    {
        _claw1.Play("idle2", 0, 0);
        _claw2.Play("idle2", 0, 0);
        _tail.Play("idle2");

        for (int a = 0; a < _LegBossAnimator.Count; a++)
        {
            // The int overload of Random.Range excludes its max, so each leg waits 1/15 to 4/15 s,
            // staggering the legs.
            yield return new WaitForSeconds((Random.Range(1, 5) / 15.0f));
            // Each leg keeps its current clip until that clip finishes one cycle, then switches to
            // idle from the start.
            StartCoroutine(waitToAnimationDone(_LegBossAnimator[a], "idle"));
        }
    }

    private IEnumerator waitToAnimationDone(Animator _animator, string nextAnimation)
    {
        while (AnimatorIsPlaying(_animator))
        {
            yield return null;
        }
        _animator.Play(nextAnimation, 0, 0);
    }

    void Boss_Idle()
    {
        StartCoroutine(Threat_Boss_Idle());
    }

    void Boss_move()
    {
        _claw1.Play("idle", 0, 0);
        _claw2.Play("idle", 0, 0);
        _tail.Play("idle");

        for (int a = 0; a < _LegBossAnimator.Count; a++)
        {
            _LegBossAnimator[a].Play("move", 0, 0);
        }

    }

    void TailFire()
    {
        _tail.Play("fire", 0, 0);
    }

    void BulletTail()
    {

    }

    void TailIdle()
    {
        // The int overload returns 0 or 1, so each idle variant is chosen half the time.
        if (Random.Range(0, 2) == 0)
        {
            _tail.Play("idle");
        }
        else
        {
            _tail.Play("idle2");
        }

    }

    void RotateDefault()
    {
        Boss_Idle();

        // Clears the x and y tilt left by the orbit's SetLookAt but keeps z, then turns to -90
        // over 1 s alongside the path tween.
        transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z);

        transform.DORotate(new Vector3(0, 0, -90), 1);
    }

    void ReturnNormalMoving()
    {
        // Called when an orbit completes and, 4.5 s after a non-fatal explosion, by Invoke. At
        // state 3 this is the end of orbit 1, so the boss steps to 4 and flies orbit 2.
        if (StateBoss == 3)
        {
            StateBoss += 1;
            MoveToOrbit(2, 1);
            bomWeapon.SpawnBom(6, 2);
        }
        else if (StateBoss == 4)
        {
            // Reached at the end of orbit 2. The boss switches to Weapon2s and stronger diffuse
            // fire before entering the endless patrol; later calls at state 4 repeat the same
            // setup.
            for (int a = 0; a < 2; a++)
            {
                WaveWeapons[a].SetActive(false);
                HomingWeapons[a].SetActive(false);
                Weapon2s[a].SetActive(true);
                DiffuseWeapons[a].SetActive(true);
                diffuWeaponControllers[a].bIncreasePower = true;
            }

            m_transform.DOKill();
            // With SetLoops(-1) the tween never completes, so the patrol runs until the next
            // DOKill.
            m_transform.DOPath(MainWave, 10, pathType: PathType.CatmullRom, pathMode: PathMode.Full3D).SetEase(Ease.Linear).SetLoops(-1).SetOptions(closePath: true);
            RotateDefault();
        }
        else
        {
            // States 0 to 2: the end of orbit 0 or the resume after a stage explosion both start
            // the plain patrol.
            m_transform.DOKill();
            m_transform.DOPath(MainWave, 10, pathType: PathType.CatmullRom, pathMode: PathMode.Full3D).SetEase(Ease.Linear).SetLoops(-1).SetOptions(closePath: true);
            RotateDefault();
        }
    }

    void MoveToOrbit(int index, int loops)
    {
        transform.DOKill();
        this.Boss_move();

        // The path is the current position, then a bridging point, then the orbit's waypoints.
        // From (0, 6) with a first waypoint of (3, 2), the bridge is (0, 4, 0), halfway down at
        // the current x.
        Vector3[] path = new Vector3[listOrbit[index].wps.Count + 2];
        path[0] = transform.position;
        path[1] = new Vector3(transform.position.x, (transform.position.y + listOrbit[index].wps[0].y) / 2, 0);
        for (int a = 0; a < listOrbit[index].wps.Count; a++)
        {
            path[a + 2] = listOrbit[index].wps[a];
        }

        // OnComplete fires only after all loops finish, and it hands control to
        // ReturnNormalMoving.
        transform.DOPath(path, listOrbit[index].duration, pathType: PathType.CatmullRom, pathMode: PathMode.Full3D).SetLoops(loops).SetLookAt(0, Vector3.left).SetEase(listOrbit[index].easeCurve)
        .OnComplete(() => ReturnNormalMoving());
    }


    bool AnimatorIsPlaying(Animator _Animator)
    {
        // Reads layer 0 only. A looping clip reports false once normalizedTime passes 1, which
        // happens after its first full cycle.
        return _Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;
    }

    void Appear()
    {
        for (int a = 0; a < 2; a++)
        {
            WaveWeapons[a].SetActive(true);
            HomingWeapons[a].SetActive(true);
        }
    }

    void DecreaseHealth()
    {
        // The thresholds below are tested in sequence within one call, so a single large drop can
        // pass several. For example, falling from 80000 to 55000 at state 0 runs stage 0→1 and
        // then 1→2 in the same call.
        Health = healthManager.Health;

        if (!spriteMask.activeSelf)
        {
            spriteMask.SetActive(true);
        }

        if (Health < 75000 && StateBoss == 0)
        {
            SoundManager.Play(Tags.audio_explosionboss);

            StateBoss++;
            // SpawnExplosion halts movement and, for a non-fatal stage, schedules the patrol to
            // resume.
            StartCoroutine(SpawnExplosion(false));
            _spawnCoin._spawnCoin(0, 30, transform.position);

            for (int a = 0; a < 2; a++)
            {
                WaveWeapons[a].SetActive(false);
                HomingWeapons[a].SetActive(false);

                Weapon2s[a].SetActive(true);
                DiffuseWeapons[a].SetActive(true);
            }
        }

        if (Health < 60000 && StateBoss == 1)
        {
            SoundManager.Play(Tags.audio_explosionboss);

            StateBoss++;
            SimplePool.Spawn(prefab_explosion, transform.position, Quaternion.identity);
            SimplePool.Spawn(prefab_spark, transform.position, Quaternion.identity);
            _spawnCoin._spawnCoin(0, 30, transform.position);

            partEnergyLaser.SetActive(true);
        }

        if (Health < 50000 && StateBoss == 2)
        {
            SoundManager.Play(Tags.audio_explosionboss);

            // Drops a pending ReturnNormalMoving from the stage-1 explosion, and a pending Appear,
            // so neither can restart movement while the boss heads to the laser spot.
            CancelInvoke();

            StateBoss++;
            SimplePool.Spawn(prefab_explosion, transform.position, Quaternion.identity);
            _spawnCoin._spawnCoin(0, 30, transform.position);

            m_transform.DOKill();
            // A two-point path to (0, 3) over 2 s; the laser starts only once the boss arrives.
            m_transform.DOPath(new Vector3[] { m_transform.position, new Vector3(0, 3, 0) }, 2, pathType: PathType.CatmullRom, pathMode: PathMode.Full3D).SetEase(Ease.Linear)
            .OnComplete(() => Active_Laser());

        }

        if (Health <= 0 && !isDead)
        {
            _player.timeManager.DisablePause();

            isDead = true;
            healthBar.SetActive(false);


            for (int a = 0; a < 2; a++)
            {
                WaveWeapons[a].SetActive(false);
                HomingWeapons[a].SetActive(false);
                Weapon2s[a].SetActive(false);
                DiffuseWeapons[a].SetActive(false);
            }
            // Ends any running idle or laser coroutine before the death explosion starts its own.
            StopAllCoroutines();

            SoundManager.Play(Tags.audio_explosionboss);
            cameraController.ShakeCamera();
            timeManager.SlowMotion();
            StartCoroutine(SpawnExplosion(true));
            _spawnCoin._spawnCoin(0, 60, transform.position);

            CancelInvoke();
            // The win screen comes 3.5 s after death.
            Invoke("NextLevel", 3.5f);
        }
    }

    void NextLevel()
    {
        _player.ShowWin();
    }

    void Active_Laser()
    {
        for (int a = 0; a < 2; a++)
        {
            WaveWeapons[a].SetActive(false);
            HomingWeapons[a].SetActive(false);
            Weapon2s[a].SetActive(false);
            DiffuseWeapons[a].SetActive(false);
        }

        // All four weapon sets are off and the transform is stopped, so the boss stays at (0, 3)
        // while the laser fires.
        m_transform.DOKill();

        StartCoroutine(activeLaser());
    }

    IEnumerator activeLaser()
    {
        // 2.5 s of warning effect, then a 6 s beam. Afterwards only the homing weapons return, and
        // orbit 1 leads through ReturnNormalMoving into orbit 2 and stage 4.
        SoundManager.Play(Tags.audio_ultra_heavy_laser);

        LaserEffect.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        cameraController.ShakeCameraImpactEffect(7f, 0.1f);
        Laser.SetActive(true);
        yield return new WaitForSeconds(6);

        SoundManager.Stop(Tags.audio_ultra_heavy_laser);

        partEnergyLaser.SetActive(false);
        LaserEffect.SetActive(false);
        Laser.SetActive(false);

        for (int a = 0; a < 2; a++)
        {
            HomingWeapons[a].SetActive(true);
        }

        MoveToOrbit(1, 1);
        bomWeapon.SpawnBom(6, 2);
    }

    IEnumerator SpawnExplosion(bool dead)
    {
        // Movement halts for the explosion. Without death, it resumes through ReturnNormalMoving
        // 4.5 s after the call, unless the laser stage has begun by then.
        m_transform.DOKill();
        SimplePool.Spawn(prefab_spark, transform.position, Quaternion.Euler(-90, 0, 0));
        yield return new WaitForSeconds(0.5f);
        SimplePool.Spawn(prefab_explosion, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(2);
        if (dead)
        {
            // A fatal explosion deactivates the whole boss 2.5 s after it starts.
            gameObject.SetActive(false);
        }
        else if (StateBoss < 3)
        {
            Invoke("ReturnNormalMoving", 2);
        }
    }
}
