/*
 * Runs a boss fight in five phases plus death. Each call to DecreaseHealth reads the health value
 * from HealthBossManager and raises StateBoss from 1 to 5 as health passes fixed thresholds, and
 * each phase changes which weapon loops run and how the body moves. Movement uses DOTween: an
 * entry flight onto one of the listOrbit paths, whose OnComplete switches to an endless sway along
 * MainWave. Each weapon is handed a callback that starts the next burst when its own burst ends,
 * so a chain keeps going until StopFire or StopAllCoroutines cuts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class BOSS_7_Manager : DelagateClass
{
    public event CallBackMethod m_callback;
    private Transform    m_transform;
    private Player       _player;
    public GameObject prefab_explosion;
    public GameObject prefab_spark;

    private CameraController cameraController;
    private TimeManager      timeManager;
    /// <summary>
    /// Current phase, 1 to 5; it only goes up. ReturnNormalMoving and SpawnExplosion read it to
    /// decide what comes next.
    /// </summary>
    private int StateBoss = 1;
    /// <summary>
    /// Endpoints of the idle sway: the boss moves between x = -2 and x = 2 at y = 3.
    /// </summary>
    private Vector3[] MainWave = new Vector3[2];
    public GameObject healthBar;
  
    /// <summary>
    /// Kept so that StopFireWeapons can stop just the flame-jet burst.
    /// </summary>
    Coroutine coroutineFireWeapons;

 

    public BOSS_7_BigGunController  Cannons;
    public BOSS_7_RocketWeapon[]    Launchers;
    public ParticleSystem[]        Fires;
    public BOSS_7_SpreadWeapon      SpreadWeapons;
    

  

    [SerializeField]
    private List<Animator>          _LegBossAnimator;
    [SerializeField]
    private Animator                _claw1;
    [SerializeField]
    private Animator                _claw2;
    [SerializeField]
    private Animator                _tail;
    [SerializeField]
   
    private Animator                _tail2;
    [SerializeField]
  
    private List<DOTweenPath>       listOrbit;



    private HealthBossManager healthManager;
    private int Health;
    private bool isDead = false;
    public GameObject spriteMask;
    public SpawnCoin m_spawnCoin;
   
    void Awake()
    {
       
        m_transform = transform;
        _player = GameObject.FindWithTag (Tags.player).GetComponent<Player>();

        cameraController = Camera.main.GetComponent<CameraController>();
        timeManager = GameObject.Find("TimeManager").GetComponent<TimeManager>();

        healthManager = m_transform.GetComponent<HealthBossManager>();

        Health = healthManager.Health;

        MainWave[0] = new Vector3(-2f, 3f, 0f);
        MainWave[1] = new Vector3(2f, 3f, 0f);
    }

    // Use this for initialization
    void Start()
    {
            // Its OnComplete runs ReturnNormalMoving, and that is what first starts the phase-1
            // weapons.
            MoveToOrbit(0, 1);
    


    }
    void OnEnable()
    {
        healthBar.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
    }
    private void DecreaseHealth()
    {
        // Each threshold below fires once, because it also requires the matching StateBoss.
        Health = healthManager.Health;

        if (!spriteMask.activeSelf)
        {
            spriteMask.SetActive(true);
        }

        // Only this branch returns. From state 2 onward one call can cross several thresholds: if
        // health falls from 85000 to 50000 in state 2, the 2→3 block runs and then the 3→4 block.
        if (Health < 100000 && StateBoss == 1)
        {
            StateBoss++;

            SoundManager.Play(Tags.audio_explosionboss);
            // The weapons for phases 2 and 3 start here. SpawnExplosion only halts the boss and
            // later resumes the sway.
            StartCoroutine(SpawnExplosion(false));
            m_spawnCoin._spawnCoin(0, 40, m_transform.position);
            ActiveState2();
            return;
        }
        if (Health < 80000 && StateBoss == 2)
        {
            StateBoss++;
            SoundManager.Play(Tags.audio_explosionboss);
            StartCoroutine(SpawnExplosion(false));
            m_spawnCoin._spawnCoin(0, 40, m_transform.position);
            ActiveState3();
           
        }
        if (Health < 60000 && StateBoss == 3)
        {
            StateBoss++;
            SoundManager.Play(Tags.audio_explosionboss);

            SimplePool.Spawn(prefab_spark, m_transform.position, Quaternion.Euler(-90, 0, 0));
            SimplePool.Spawn(prefab_explosion, m_transform.position, Quaternion.identity);

            m_spawnCoin._spawnCoin(0, 40, m_transform.position);
            // Phases 4 and 5 fly a new orbit instead of pausing for an explosion. The orbit's
            // OnComplete then starts the weapons for that state.
            MovingController(1);
        }
        if (Health < 40000 && StateBoss == 4)
        {
            StateBoss++;
            SoundManager.Play(Tags.audio_explosionboss);

            SimplePool.Spawn(prefab_spark, m_transform.position, Quaternion.Euler(-90, 0, 0));
            SimplePool.Spawn(prefab_explosion, m_transform.position, Quaternion.identity);

            m_spawnCoin._spawnCoin(0, 40, m_transform.position);
            MovingController(3);
        }

        if (Health <= 0 && !isDead)
        {
            isDead = true;

            healthBar.SetActive(false);
            ActiveStateDead();
            // It must come before the death explosion starts. That way it stops any phase
            // explosion or leg-idle coroutine still running, but not the new one.
            StopAllCoroutines();

            SoundManager.Play(Tags.audio_explosionboss);

            cameraController.ShakeCamera();
            timeManager.SlowMotion();

            StartCoroutine(SpawnExplosion(true));

            m_spawnCoin._spawnCoin(0, 80, m_transform.position);

            // Drops any ReturnNormalMoving still pending from an earlier explosion, so the dead
            // boss is not set moving and firing again.
            CancelInvoke();
            Invoke("NextLevel", 3.5f);
        }


    }    

    private void NextLevel(){

        _player.ShowWin();

    }

    private void MovingController(int index)
    {
        // Stops every weapon chain, then starts the phase-1 set so the boss fires while it flies
        // the new orbit.
        ActiveStateDead();
        ActiveState1();

        // Killing the tween without completing it prevents the old path's OnComplete from firing,
        // and cancelling a phase explosion's pending ReturnNormalMoving keeps it off the orbit.
        CancelInvoke();
        m_transform.DOKill(false);
        MoveToOrbit(index, 1);
        
    }
    #region DOTwwen_Call
    /// <summary>
    /// Builds the path from the current position, then a point at the same x halfway to the first
    /// waypoint's height, then the orbit's waypoints. For example, at (1, 6) with a first waypoint
    /// at y = 2, the second point is (1, 4). Duration and ease come from the DOTweenPath.
    /// </summary>
    private void MoveToOrbit(int index, int loops)
    {

        Boss_move();
        Vector3[] _path = new Vector3[listOrbit[index].wps.Count + 2];

        _path[0] = m_transform.position;
        _path[1] = new Vector3(m_transform.position.x, (m_transform.position.y + listOrbit[index].wps[0].y) / 2, 0);

        for (int i = 0; i < listOrbit[index].wps.Count; i++)
        {
            _path[i + 2] = listOrbit[index].wps[i];
        }

        // SetLookAt turns the boss along the path; RotateDefault later resets that heading.
        m_transform.DOPath(_path, listOrbit[index].duration, PathType.CatmullRom, PathMode.TopDown2D, 10).SetLoops(loops).SetLookAt(0, Vector3.left).SetEase(listOrbit[index].easeCurve)
.OnComplete(ReturnNormalMoving);



    }
    private void Boss_move()
    {
        _claw1.Play("idle", 0, 0);
        _claw2.Play("idle", 0, 0);
        _tail.Play("idle");
        _tail2.Play("idle");
        for (int i = 0; i < _LegBossAnimator.Count; i++)
        {
            _LegBossAnimator[i].Play("move", 0, 0);
        }



    }
    #endregion

    #region State Change

    /// <summary>
    /// States 2 and 3 start no weapons here, because DecreaseHealth already started them.
    /// </summary>
    private void ReturnNormalMoving()
    {
        if (StateBoss == 1)
        {
            ActiveState1();
        }
        else if (StateBoss == 4)
        {
            ActiveState4();
        }
        else if (StateBoss == 5)
        {
            ActiveState5();
        }

        // Kills the path or rotation tween first so two tweens don't fight over the transform.
        m_transform.DOKill(false);
        // The sway loops forever on a 10 s cycle. SetOptions closes the path, so it returns to the
        // first point before it restarts.
        m_transform.DOPath(MainWave, 10f, PathType.CatmullRom, PathMode.TopDown2D, 10).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetOptions(true, AxisConstraint.None, AxisConstraint.None);

        RotateDefault();
    }


    private void RotateDefault()
    {
        Boss_Idle();
        // Keeps only the z angle the path left behind, then turns to -90 over one second.
        m_transform.rotation = Quaternion.Euler(0, 0, m_transform.eulerAngles.z);
        m_transform.DORotate(new Vector3(0f, 0f, -90), 1f, RotateMode.Fast);
    }
    /// <summary>
    /// The claws and tail switch to idle2 at once. The legs follow one by one, each after a random
    /// 1/15 to 4/15 s gap, and each leg switches to idle only when its current clip reaches the
    /// end.
    /// </summary>
    private IEnumerator Threat_Boss_Idle()
    {
        _claw1.Play("idle2", 0, 0);
        _claw2.Play("idle2", 0, 0);
        _tail.Play("idle2");
        _tail2.Play("idle2");
        for (int i = 0; i < _LegBossAnimator.Count; i++)
        {

            // Random.Range with ints excludes the upper bound, so the numerator is 1 to 4.
            yield return new WaitForSeconds((Random.Range(1, 5)) / 15f);
            StartCoroutine(waitToAnimationDone(_LegBossAnimator[i], "idle"));



        }
    }

    IEnumerator waitToAnimationDone(Animator _animator,string nextAnimation)
    {     
        while (AnimatorIsPlaying(_animator))
            yield return null;
        _animator.Play(nextAnimation, 0, 0);
    }
    private void Boss_Idle()
    {
        StartCoroutine(Threat_Boss_Idle());
    }

    /// <summary>
    /// A looping clip passes normalizedTime 1 after its first cycle, so after that this returns
    /// false too.
    /// </summary>
    bool AnimatorIsPlaying(Animator _Animator )
    {
        return _Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;       
    }

    /// <summary>
    /// With dead false, the boss resumes swaying 1 s after the blast, but only while StateBoss is
    /// below 4. With dead true, the object is deactivated 2.5 s after the start.
    /// </summary>
    IEnumerator SpawnExplosion(bool dead = false)
    {
        // The boss holds still during the explosion. Its tweens are only rebuilt by
        // ReturnNormalMoving, which is left to the orbit once state 4 has begun.
        m_transform.DOKill(false);
        SimplePool.Spawn(prefab_spark, m_transform.position, Quaternion.Euler(-90, 0, 0));

        yield return new WaitForSeconds(0.5f);
        SimplePool.Spawn(prefab_explosion, m_transform.position, Quaternion.identity);
        yield return new WaitForSeconds(2f);

        if (dead) {
            gameObject.SetActive(false);
        }
        else if (StateBoss < 4) {
            Invoke("ReturnNormalMoving", 1f);
        }
      
    }

    #endregion

    #region Weapon_Action

    private void turnOnWeaponFire(CallBackMethod action)
    {
        coroutineFireWeapons = StartCoroutine(thread_turnOnWeaponFire(action));
    }

    private IEnumerator thread_turnOnWeaponFire(CallBackMethod action)
    {
       
        yield return new WaitForSeconds(1f);
        Fires[0].Play();
        Fires[1].Play();
        yield return new WaitForSeconds(3f);
        Fires[0].Stop();
        Fires[1].Stop();
        // Assigning instead of adding replaces any earlier handler, so only the given action runs.
        m_callback = action;
        m_callback();
    }
    private void StopFireWeapons()
    {
        StopCoroutine(coroutineFireWeapons);
        Fires[0].Stop();
        Fires[1].Stop();
        SpreadWeapons.StopFire();
    }


    #endregion

    #region ActiveState

    /// <summary>
    /// Each Active* method gives a weapon the method to call when its burst ends. Passing itself
    /// makes the weapon repeat; passing another method makes two weapons alternate, as with homing
    /// and laser below.
    /// </summary>
    private void ActiveCannonsMachine()
    {
        Cannons.ActiveMachineHoming(ActiveCannonsMachine);
    
    }

    private void ActiveCannonsMachine_2()
    {

        Cannons.ActiveMachineHoming(ActiveCannonLaser);

    }

    private void ActiveCannonLaser(){

        Cannons.ActiveLaser(ActiveCannonsMachine_2);
    }
    

    private void ActiveFireWeapons()
    {
        turnOnWeaponFire(ActiveSpreadWeapon);

    }
    
    private void ActiveSpreadWeapon()
    {

        SpreadWeapons.ActiveFire(ActiveFireWeapons);
    }

    /// <summary>
    /// The spread weapon repeating on its own, not paired with the flame jets.
    /// </summary>
    private void ActiveSpreadWeapon_2()
    {

        SpreadWeapons.ActiveFire(ActiveSpreadWeapon_2);
    }

    private void ActiveLauncher1()
    {

        Launchers[0].ActiveFire(ActiveLauncher1);
    }

    private void ActiveLauncher2()
    {

        Launchers[1].ActiveFire(ActiveLauncher2);
    }


    #endregion

    #region Active_StateBoss

    /// <summary>
    /// Phase sets: 1 is homing cannons and both launchers; 2 is cannons alternating homing and
    /// laser, plus launchers; 3 is flames alternating with spread; 4 is homing cannons plus flames
    /// and spread; 5 is the cannon alternation, launchers and spread alone.
    /// </summary>
    private void ActiveState1()
    {
        ActiveCannonsMachine();
        ActiveLauncher1();
        ActiveLauncher2();
    }
    private void ActiveState2() {
        // Stops the previous chains first; otherwise the old loops would keep restarting beside
        // the new ones.
        Cannons.StopFire();
        Launchers[0].StopFire();
        Launchers[1].StopFire();

        ActiveCannonLaser();
        ActiveLauncher1();
        ActiveLauncher2();
    }

    private void ActiveState3()
    {
        Cannons.StopFire();
        Launchers[0].StopFire();
        Launchers[1].StopFire();

        ActiveFireWeapons();
    }
    private void ActiveState4() {

        Cannons.StopFire();
        Launchers[0].StopFire();
        Launchers[1].StopFire();
        SpreadWeapons.StopFire();
        StopFireWeapons();

        ActiveCannonsMachine();
        ActiveFireWeapons();
    }

    private void ActiveState5(){
        Cannons.StopFire();
        Launchers[0].StopFire();
        Launchers[1].StopFire();
        StopFireWeapons();

        ActiveCannonLaser();
        ActiveLauncher1();
        ActiveLauncher2();

        ActiveSpreadWeapon_2();
    }

    void ActiveStateDead()
    {
        Cannons.StopFire();
        Launchers[0].StopFire();
        Launchers[1].StopFire();
        SpreadWeapons.StopFire();
        StopFireWeapons();
    }
    #endregion
}
