/*
 * Controls the player's ship during a level. Awake reads saved preferences to decide which ship is
 * flown, then wires that ship's weapons, animator and effects and finds the scene managers by
 * name. Touch or mouse input moves the ship through coroutines, and 2D trigger contacts apply
 * pickups, coins and damage. Health reaching zero offers one revive and then the lose screen, and
 * ShowWin runs the escape animation and score screen. The methods share state through instance
 * fields such as health, WeaponType, goldCount, isHurt and allowControll, and through the statics
 * StatusUpdate and bSupperPower. Awake must run before Start, which reads the camera and managers
 * it found.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class Player : MonoBehaviour
{

    /// <summary>
    /// Weapon upgrade level. Awake sets it to 2 for ships 0 to 2, and UpdateWeapon raises it by one
    /// up to the flown ship's maxUpgradeWeapon. Level 4 spawns a pet for ships 1 and 2, 3 or more
    /// re-enables an existing pet on resume, and 7 or more turns on the homing missile. Being
    /// static, the value is shared by every Player and outlives the instance.
    /// </summary>
    public static int StatusUpdate;
    /// <summary>
    /// True only while the SupperPower coroutine is between its start and its 3-second wait; Start
    /// and both resume methods reset it to false.
    /// </summary>
    public static bool bSupperPower = false;
    /// <summary>
    /// Indexed by ShipUsing; Awake copies the chosen entry into _animator.
    /// </summary>
    public Animator[] listAnimator = new Animator[2];
    public List<GameObject> ChosenShips;
    /// <summary>
    /// One weapon set per ship, indexed by ShipUsing; Awake copies six of its entries into Weapons.
    /// </summary>
    public List<AllWeapons> AllWeapons;
    public List<GameObject> AllWeapon = new List<GameObject>();
    /// <summary>
    /// The flown ship's six weapon objects. Slot WeaponType - 1 is the visible weapon, so
    /// WeaponType 1 maps to slot 0 and 6 maps to the lightning in slot 5.
    /// </summary>
    GameObject[] Weapons;
    Animator _animator;
    public List<MeshRenderer> listMeshRenderers;
    MeshRenderer _myMeshRenderer;
    public List<GameObject> prefab_pet;
    GameObject JetEffect;
    GameObject PetObject;
    /// <summary>
    /// Index of the ship actually flown. It can differ from ShipManager.SelectedShip when a locked
    /// ship's trial is not available and Awake falls back to ShipManager.lastSelected.
    /// </summary>
    int ShipUsing;
    /// <summary>
    /// Kept so a second super-power pickup can stop the running one and restart its full 3 seconds.
    /// </summary>
    IEnumerator coroutineSupperPower = null;
    GameObject ThunderWeapon;
    ThunderWeaponController m_thunder;
    Vector3 directionmove;
    public CapsuleCollider2D _myCollider;
    public Text txtHealth;
    public Slider healthBar;
    /// <summary>
    /// 0 until threadAppear sets it to GameConfig.DEFAULT_WEAPON; pickups then set it to 1 through
    /// 6, and only those values let UpdateWeapon raise the level.
    /// </summary>
    int WeaponType = 0;
    /// <summary>
    /// Kept between 0 and 100 by clamps in DecreaseDamage and the health pickup; healthBar and
    /// txtHealth mirror it.
    /// </summary>
    float health = 100;
    /// <summary>
    /// In the relative-touch mode this is the step per frame, large enough that the ship reaches
    /// the finger at once; in the fixed-offset mode it caps touchSpeed.
    /// </summary>
    float moveSpeed = 50;
    /// <summary>
    /// Offset from the finger to the ship, 0.75 units up, so the finger does not cover the ship;
    /// distanceToFinger returns to it whenever the fixed-offset mode runs.
    /// </summary>
    Vector3 default_distanceToFinger = new Vector3(0, 0.75f, 0);
    Vector3 distanceToFinger = new Vector3(0, 0.75f, 0);
    Transform _myTransform;
    float timespecialweapon = 4;
    int lastweapon;
    Vector3 mousePos;
    /// <summary>
    /// Half-width (x) and half-height (y) of the orthographic view, filled in Start and used to
    /// clamp the ship inside the screen.
    /// </summary>
    Vector2 RangeCamera;
    /// <summary>
    /// Turn animation gates. TurnLeft and TurnRight fire only while their flag is true, then clear
    /// both and set both idle flags, so holding a direction starts the clip once; LeftToIdle or
    /// RightToIdle reverses that and re-opens both turns.
    /// </summary>
    bool left, right, righttoIdle, lefttoIdle;
    bool touchMoved;
    int iScore = 0;
    /// <summary>
    /// Coin counters for the run. Two copper roll into one silver and two silver into one gold;
    /// only goldCount is shown and banked.
    /// </summary>
    [HideInInspector]
    public int goldCount = 0, silverCount = 0, copperCount = 0;
    [HideInInspector]
    public TimeManager timeManager;
    GameObject btnStartGame, CanvasPlayer;
    public Animator CanvasPlayerController;
    GameObject ShopNow;
    SpecialItemManager _specialItemManager;
    ShopManager _shopManager;
    /// <summary>
    /// While true, coin pickups count double; set by UseDoubleCoin and cleared by ReturnDoubleCoin.
    /// </summary>
    bool bDoubleCoin = false;
    /// <summary>
    /// True while the magnet item's timer runs; set by UseMagnet and cleared by ReturnMagnet.
    /// </summary>
    public bool bMagnet = false;
    public GameObject imgCountShieldUtil, imgCountBomUtil, imgCountDoubleCoinUtil, imgCountMagnetUtil;
    public Sprite _energy, _energy_emty;
    /// <summary>
    /// Filled in Start from the magnet upgrade level current at that time.
    /// </summary>
    public float RangeMagnet = 0f;
    LevelManager _levelManager;
    GameObject _getEventTouchObj;
    Camera main_camera;
    GameObject warning;
    /// <summary>
    /// Despite the name, true means damage is applied. Shields, the escape flight and death set it
    /// false, and the shield countdown sets it back to true.
    /// </summary>
    bool isHurt = true;
    Coroutine cor_showlose;
    public GameObject particleMagnet;
    public GameObject HomingMissileWeapon;
    public GameObject Shield, DialogWin, DialogLose, DialogRevive;
    public Text txtTotalCoinWin, txtTotalCoinLose,
            txtTotalHealth,
            txtTotalScoreWin, txtTotalScoreLose, txtCoin, txtScore;
    public MenuController win_controller, lose_controller;
    public GameObject[] Asteroids;
    public Image[] LevelWeapons;
    public Sprite _levelWeaponSprite;
    public GameObject AddScoreEffect;
    public ParticleSystem m_explosion;
    /// <summary>
    /// The running shield countdown, kept so a new shield can stop it before the old one's blink
    /// switches protection off early.
    /// </summary>
    IEnumerator _threatshield;
    /// <summary>
    /// Revives left in this run. ShowRevive uses the single one, so a second death goes straight to
    /// the lose screen.
    /// </summary>
    int countRevival = 1;
    GameObject BoostEffect;
    public GameObject BoostEffect1, BoostEffect2;
    /// <summary>
    /// Spawns eight random asteroids one second apart at y 8 and x from -2.5 to 2.5 in half-unit
    /// steps, since Range(-5, 6) on ints yields -5 to 5. It then waits 3 seconds and starts a fresh
    /// copy of itself, so it repeats until the behaviour's coroutines are stopped.
    /// </summary>
    IEnumerator DemoSpawnWaveAsteroid()
    {
        for (int i = 0; i < 8; i++)
        {
            int j = UnityEngine.Random.Range(0, Asteroids.Length);
            int posx = UnityEngine.Random.Range(-5, 6);
            SimplePool.Spawn(Asteroids[j], new Vector3(0.5f * posx, 8, _myTransform.position.z), Quaternion.identity);
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(3);
        StartCoroutine(DemoSpawnWaveAsteroid());
    }
    /// <summary>
    /// Target of the doubled coin counter, set by increaseBonusCoin and used by _2endx2coin to jump
    /// the display to the end.
    /// </summary>
    int totalGoldEnd = 0;
    /// <summary>
    /// Slot of the weapon that was active at death, recorded by ShowRevive and the final-death
    /// branch and re-activated by both resume methods.
    /// </summary>
    int currentWeapon;
    void Awake()
    {
        // Chooses the ship to fly. An unlocked selected ship is flown as is. A locked one is flown
        // only while its trial has started and its trial count allows it, and each such flight
        // adds one to the count.
        ShipManager.SelectedShip = PlayerPrefs.GetInt(Tags.prefs_selected_ship);
        if (PlayerPrefs.GetInt(Tags.prefs_unlock_ship + ShipManager.SelectedShip.ToString()) == 1)
        {
            ShipUsing = ShipManager.SelectedShip;
            if (PlayerPrefs.GetInt(Tags.prefs_unlock_ship + ShipManager.SelectedShip.ToString()) == 0 && ShipManager.ShipTrial == ShipManager.SelectedShip)
            {
                PlayerPrefs.SetInt(Tags.prefs_total_trial_ship + ShipManager.ShipTrial.ToString(), PlayerPrefs.GetInt(Tags.prefs_total_trial_ship + ShipManager.ShipTrial.ToString()) + 1);
            }
        }
        // Trial rule traced: with a stored count of 2 this block raises it to 3 and flies the
        // trial ship, and the block below sees 3, not above 3, and keeps it. With a count of 3
        // this block raises it to 4 and the block below then falls back, so a locked ship is flown
        // only when its count was 0, 1 or 2 on entry.
        if (PlayerPrefs.GetInt(Tags.prefs_unlock_ship + ShipManager.SelectedShip.ToString()) == 0 && PlayerPrefs.GetInt(Tags.prefs_start_trial_ship + ShipManager.SelectedShip.ToString()) == 1 && PlayerPrefs.GetInt(Tags.prefs_total_trial_ship + ShipManager.SelectedShip.ToString()) < 5)
        {
            ShipUsing = ShipManager.SelectedShip;
            PlayerPrefs.SetInt(Tags.prefs_total_trial_ship + ShipManager.SelectedShip.ToString(), PlayerPrefs.GetInt(Tags.prefs_total_trial_ship + ShipManager.SelectedShip.ToString()) + 1);
        }
        // Any locked ship whose trial never started, or whose count is now above 3, is replaced by
        // the last selected ship.
        if (PlayerPrefs.GetInt(Tags.prefs_unlock_ship + ShipManager.SelectedShip.ToString()) == 0)
        {
            if (PlayerPrefs.GetInt(Tags.prefs_start_trial_ship + ShipManager.SelectedShip.ToString()) == 0 || PlayerPrefs.GetInt(Tags.prefs_total_trial_ship + ShipManager.SelectedShip.ToString()) > 3)
            {
                ShipUsing = ShipManager.lastSelected;
            }
        }
        // Applies the saved color choice for the flown ship by picking a sprite from that ship's
        // color list.
        ChosenShips[ShipUsing].GetComponent<Medvedya.SpriteDeformerTools.SpriteDeformerAnimation>().sprite =
        ChosenShips[ShipUsing].GetComponent<ChangeColorShip>().ListColors[PlayerPrefs.GetInt(Tags.prefs_color_ship + ShipUsing.ToString())];
        Weapons = new GameObject[6];
        // Each case shows the flown ship and copies its animator, weapon set, renderer, jet effect
        // (the ship's first child) and boost effect into the shared fields, then starts the
        // upgrade level at 2 and lights the first three level icons. Ship 2 uses BoostEffect2;
        // ships 0 and 1 use BoostEffect1.
        switch (ShipUsing)
        {
            case 0:

                ChosenShips[0].SetActive(true);
                _animator = listAnimator[0];
                Weapons[0] = AllWeapons[0].Default;
                Weapons[1] = AllWeapons[0].Ice;
                Weapons[2] = AllWeapons[0].Laser;
                Weapons[3] = AllWeapons[0].Green;
                Weapons[4] = AllWeapons[0].Cyan;
                // The lightning weapon is spawned from the pool instead of being taken from the
                // set directly, and its first child is the object that gets toggled like the other
                // weapons.
                Weapons[5] = SimplePool.Spawn(AllWeapons[0].Lightning, Vector3.zero, Quaternion.identity).transform.GetChild(0).gameObject;
                _myMeshRenderer = listMeshRenderers[0];
                JetEffect = ChosenShips[0].transform.GetChild(0).gameObject;
                BoostEffect = BoostEffect1;
                StatusUpdate = 2;
                SetStatusUpdate(StatusUpdate);
                break;
            case 1:

                ChosenShips[1].SetActive(true);
                _animator = listAnimator[1];
                Weapons[0] = AllWeapons[1].Default;
                Weapons[1] = AllWeapons[1].Ice;
                Weapons[2] = AllWeapons[1].Laser;
                Weapons[3] = AllWeapons[1].Green;
                Weapons[4] = AllWeapons[1].Cyan;
                Weapons[5] = SimplePool.Spawn(AllWeapons[1].Lightning, Vector3.zero, Quaternion.identity).transform.GetChild(0).gameObject;
                _myMeshRenderer = listMeshRenderers[1];
                JetEffect = ChosenShips[1].transform.GetChild(0).gameObject;
                BoostEffect = BoostEffect1;
                StatusUpdate = 2;
                SetStatusUpdate(StatusUpdate);
                break;
            case 2:

                ChosenShips[2].SetActive(true);
                _animator = listAnimator[2];
                Weapons[0] = AllWeapons[2].Default;
                Weapons[1] = AllWeapons[2].Ice;
                Weapons[2] = AllWeapons[2].Laser;
                Weapons[3] = AllWeapons[2].Green;
                Weapons[4] = AllWeapons[2].Cyan;
                Weapons[5] = SimplePool.Spawn(AllWeapons[2].Lightning, Vector3.zero, Quaternion.identity).transform.GetChild(0).gameObject;
                _myMeshRenderer = listMeshRenderers[2];
                JetEffect = ChosenShips[2].transform.GetChild(0).gameObject;
                BoostEffect = BoostEffect2;
                StatusUpdate = 2;
                SetStatusUpdate(StatusUpdate);
                break;
            default:
                break;
        }
        // Slot 5 is the lightning weapon; its controller is cached so level and boost changes can
        // reset its strength.
        m_thunder = Weapons[5].GetComponent<ThunderWeaponController>();
        _myTransform = transform;
        warning = GameObject.Find("Warning");
        // GameObject.Find only returns active objects, so each object is found while still active
        // and hidden afterwards; hiding it first would make the lookup return null.
        warning.SetActive(false);
        main_camera = Camera.main;
        _getEventTouchObj = GameObject.Find("CanvasToTouch");
        _getEventTouchObj.SetActive(false);
        ShopNow = GameObject.Find("ShopNow");
        btnStartGame = GameObject.Find("btnStart");
        // The player's first child is the canvas that fades in on touch release and follows the
        // ship in Update.
        CanvasPlayer = _myTransform.GetChild(0).gameObject;
        timeManager = GameObject.Find("TimeManager").GetComponent<TimeManager>();
        _specialItemManager = GameObject.Find("SpecialItemManager").GetComponent<SpecialItemManager>();
        _shopManager = GameObject.Find("ShopManager").GetComponent<ShopManager>();
        _levelManager = GameObject.Find("Levelmanager").GetComponent<LevelManager>();
    }

    // Use this for initialization
    void Start()
    {
        // Clears the static flag, which could still be true from an earlier scene, since statics
        // outlive this object.
        bSupperPower = false;
        // orthographicSize is half the view height and multiplying by the aspect gives half the
        // width. Example: size 5 with aspect 0.5625 gives RangeCamera (2.8125, 5).
        RangeCamera.y = main_camera.orthographicSize;
        RangeCamera.x = RangeCamera.y * main_camera.aspect;
        left = right = true;
        lefttoIdle = righttoIdle = false;
        if (WeaponType == 8)
        {
            GameObject shield = Instantiate(AllWeapon[7], transform.position, Quaternion.identity);
            shield.transform.SetParent(transform);
            shield.transform.localPosition = Vector3.zero;
        }
        // Shows one level icon more than the ship's upgrade cap, since levels run from 0 to the
        // cap.
        SetStatusUpdateMax(ShipManager.CollectionShip[ShipUsing].maxUpgradeWeapon);
        RangeMagnet = _specialItemManager.MagnetUpgrade[_specialItemManager.MagnetcurrentUpgrade].range;
    }
    /// <summary>
    /// Entry point for the doubled-coin reward; the banking and counting happen in
    /// increaseBonusCoin.
    /// </summary>
    public void AdsIncreaseCoin()
    {
        StartCoroutine(increaseBonusCoin());
    }
    /// <summary>
    /// Called by Invoke 2.5 seconds into the win screen. It converts every remaining health point
    /// into one coin while a second counter runs the shown health down to zero.
    /// </summary>
    void ConvertH2C()
    {
        StartCoroutine(increaseCoin((int)health));
        StartCoroutine(decreaseHealth((int)health));
    }
    /// <summary>
    /// Counts the shown health down by one per frame, so it takes as many frames as there was
    /// health, and shows the win buttons only at the end.
    /// </summary>
    IEnumerator decreaseHealth(int m_health)
    {
        while (m_health > 0)
        {
            m_health--;
            txtTotalHealth.text = m_health.ToString();
            yield return null;
        }
        win_controller.ButtonShow();
    }
    /// <summary>
    /// Jumps the win display to the doubled total. The running increaseBonusCoin loop then finds
    /// goldCount already at its target and ends.
    /// </summary>
    public void _2endx2coin()
    {
        goldCount = totalGoldEnd;
        txtTotalCoinWin.text = goldCount.ToString();
    }
    /// <summary>
    /// Doubles the run's coins. Only the extra half is banked, because increaseCoin already banked
    /// the original amount. Example: goldCount 40 gives totalGoldEnd 80 and banks 40 more, and the
    /// display counts from 40 to 80, one per frame.
    /// </summary>
    public IEnumerator increaseBonusCoin()
    {
        totalGoldEnd = 2 * goldCount;
        ManagerGame.COIN += totalGoldEnd / 2;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        SoundManager.Play(Tags.audio_coineffect);
        while (goldCount < totalGoldEnd)
        {
            goldCount++;
            txtTotalCoinWin.text = goldCount.ToString();
            yield return null;
        }
        SoundManager.Stop(Tags.audio_coineffect);
    }
    /// <summary>
    /// Banks the run's coins plus the health bonus in one step and then animates the counter.
    /// Example: 30 coins and 70 health bank 100 and count the display from 30 to 100, one per
    /// frame.
    /// </summary>
    IEnumerator increaseCoin(int _health)
    {
        int totalGold = goldCount + _health;
        ManagerGame.COIN += totalGold;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        SoundManager.Play(Tags.audio_coineffect);
        while (goldCount < totalGold)
        {
            goldCount++;
            txtTotalCoinWin.text = goldCount.ToString();
            yield return null;
        }
        SoundManager.Stop(Tags.audio_coineffect);
    }
    /// <summary>
    /// Only a living ship can win. The next level is unlocked in prefs under "unlock" plus its
    /// number before the win sequence starts.
    /// </summary>
    public void ShowWin()
    {
        if (health > 0)
        {
            PlayerPrefs.SetInt("unlock" + (LevelManager.SelectedLevel + 1), 1);
            StartCoroutine(EndGame());
        }
    }
    /// <summary>
    /// Yielding an IEnumerator runs it as a nested coroutine, so ShowScore starts only after Escape
    /// has finished its flight.
    /// </summary>
    IEnumerator EndGame()
    {
        yield return Escape();
        yield return ShowScore();
    }
    /// <summary>
    /// Two seconds after the win, it disables control, weapons, the collider and damage, stops the
    /// pet shooting, switches to the win music, then flies the ship straight up.
    /// </summary>
    IEnumerator Escape()
    {

        yield return new WaitForSeconds(2);
        allowControll = false;
        CanvasPlayerController.Play(Hashes.fadeout);
        timeManager.UnDoSlowMotion();
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].SetActive(false);
        }
        HomingMissileWeapon.SetActive(false);
        _myCollider.enabled = false;
        isHurt = false;
        // The empty catch also absorbs the exception raised when no pet was ever spawned and
        // PetObject is null.
        try
        {
            PetObject.GetComponent<Pet1Controller>().StopShoot();
        }
        catch (Exception) { }
        yield return new WaitForSeconds(1);
        SoundManager.Stop(Tags.audio_gameplay);
        SoundManager.Play(Tags.audio_win);
        Vector3 target = new Vector3(_myTransform.position.x, 8, 0);
        // Moves 0.2 units per frame toward y 8, so the flight time depends on the frame rate
        // rather than on seconds.
        while (Vector3.Distance(_myTransform.position, target) > 0.2f)
        {
            Vector3 newPos = Vector3.MoveTowards(_myTransform.position, target, 0.2f);
            _myTransform.position = newPos;
            // Unity treats a yielded value that is not a yield instruction as a wait of one frame.
            yield return newPos;
        }
        yield return null;
    }
    /// <summary>
    /// Shows the win dialog with coins, score and health, saves a new high score, and logs
    /// analytics. It then hides the ship and stops every coroutine on this behaviour.
    /// </summary>
    IEnumerator ShowScore()
    {
        _getEventTouchObj.SetActive(false);
        timeManager.UnDoSlowMotion();
        Time.timeScale = 1;
        txtTotalCoinWin.text = goldCount.ToString();
        txtTotalScoreWin.text = iScore.ToString();
        if (iScore > PlayerPrefs.GetInt(Tags.prefs_high_score, 0))
        {
            PlayerPrefs.SetInt(Tags.prefs_high_score, iScore);
        }
        txtTotalHealth.text = ((int)health).ToString();
        DialogWin.SetActive(true);
        // Levels 5, 10, 11, 15, 20 and 24 each log a win event tagged with the level number.
        if (LevelManager.SelectedLevel == 5)
        {
            FireBaseLogEvent.LogEventFloatParameter("Win", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 10)
        {
            FireBaseLogEvent.LogEventFloatParameter("Win", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 15)
        {
            FireBaseLogEvent.LogEventFloatParameter("Win", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 20)
        {
            FireBaseLogEvent.LogEventFloatParameter("Win", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 24)
        {
            FireBaseLogEvent.LogEventFloatParameter("Win", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 11)
        {
            FireBaseLogEvent.LogEventFloatParameter("Win", "LevelSpecial", LevelManager.SelectedLevel);
        }
        // StartGame copied each item count into its total, so a positive difference means at least
        // one of that item was used during the run.
        if (_shopManager.totalBom - _shopManager.countBom > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingBom");
        }
        if (_shopManager.totalDoubleCoin - _shopManager.countDoubleCoin > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingDoubleCoin");
        }
        if (_shopManager.totalMagnet - _shopManager.countMagnet > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingMagnet");
        }
        if (_shopManager.totalShield - _shopManager.countShield > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingShield");
        }

        // Scheduled before StopAllCoroutines below. Invoke is not a coroutine, so the
        // health-to-coin conversion still runs 2.5 seconds later, and timeScale was reset to 1
        // above.
        Invoke("ConvertH2C", 2.5f);
        allowControll = false;
        _myMeshRenderer.enabled = false;
        _myTransform.GetChild(1).gameObject.SetActive(false);
        StopAllCoroutines();
        try { PetObject.SetActive(false); } catch (Exception) { }
        JetEffect.SetActive(false);
        yield return null;
    }
    /// <summary>
    /// Uses up the single revive, stops the music and slow motion, shows the revive dialog and
    /// hides the ship. Coins are not banked here; delayShowLose banks them if the player declines.
    /// </summary>
    public void ShowRevive()
    {
        countRevival--;
        SoundManager.Stop(Tags.audio_gameplay);
        SoundManager.Play(Tags.audio_gameover);
        _getEventTouchObj.SetActive(false);
        timeManager.UnDoSlowMotion();
        Time.timeScale = 1;
        DialogRevive.SetActive(true);

        allowControll = false;
        _myMeshRenderer.enabled = false;
        _myCollider.enabled = false;
        JetEffect.SetActive(false);

        // Hides every active weapon and records its slot for the resume methods; if several were
        // active, the highest slot is recorded.
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i].activeSelf)
            {
                Weapons[i].SetActive(false);
                currentWeapon = i;
            }
        }
        HomingMissileWeapon.SetActive(false);
        try { PetObject.SetActive(false); } catch (Exception) { }
    }
    /// <summary>
    /// Brings the ship back at (0, -3) with full health, the recorded weapon, and the homing
    /// missile and pet its level allows, then grants a 3-second shield. Movement resumes only on
    /// the next touch-down, because the death path stopped the touch coroutine.
    /// </summary>
    public void ResumeGame()
    {
        m_explosion.gameObject.SetActive(false);
        SoundManager.Play(Tags.audio_gameplay);
        _myTransform.position = new Vector3(0, -3, 0);
        isHurt = true;
        bSupperPower = false;
        _getEventTouchObj.SetActive(true);
        allowControll = true;
        _myMeshRenderer.enabled = true;
        _myCollider.enabled = true;
        JetEffect.SetActive(true);
        Weapons[currentWeapon].SetActive(true);
        if (StatusUpdate >= 7 && !HomingMissileWeapon.activeSelf)
        {
            HomingMissileWeapon.SetActive(true);
        }
        if (StatusUpdate >= 3 && PetObject != null)
        {
            PetObject.SetActive(true);
        }
        health = 100;
        healthBar.value = health;
        txtHealth.text = health.ToString();
        resumeShield();
    }
    /// <summary>
    /// Identical to ResumeGame except that the ship comes back with 30 health instead of 100.
    /// </summary>
    public void ResumeGameAds()
    {
        m_explosion.gameObject.SetActive(false);
        SoundManager.Play(Tags.audio_gameplay);
        _myTransform.position = new Vector3(0, -3, 0);
        isHurt = true;
        bSupperPower = false;
        _getEventTouchObj.SetActive(true);
        allowControll = true;
        _myMeshRenderer.enabled = true;
        _myCollider.enabled = true;
        JetEffect.SetActive(true);
        Weapons[currentWeapon].SetActive(true);
        if (StatusUpdate >= 7 && !HomingMissileWeapon.activeSelf)
        {
            HomingMissileWeapon.SetActive(true);
        }
        if (StatusUpdate >= 3 && PetObject != null)
        {
            PetObject.SetActive(true);
        }
        health = 30;
        healthBar.value = health;
        txtHealth.text = health.ToString();
        resumeShield();
    }
    /// <summary>
    /// Grants 3 seconds of protection: any running countdown is stopped first, so its blink cannot
    /// switch the new shield off early.
    /// </summary>
    void resumeShield()
    {
        if (_threatshield != null)
        {
            StopCoroutine(_threatshield);
            Shield.SetActive(false);
        }
        isHurt = false;
        _threatshield = thread_return_shield(3);
        StartCoroutine(_threatshield);
        Shield.SetActive(true);
    }
    public IEnumerator delayShowLose()
    {
        // Waits for the end of the frame, then banks the coins (not yet banked when the revive was
        // offered, so a revived run banks them once) and opens the lose screen.
        yield return new WaitForEndOfFrame();
        ManagerGame.COIN += goldCount;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        ShowLose();
    }
    /// <summary>
    /// Shows the lose dialog, saves a new high score and logs the same analytics as the win screen.
    /// Callers bank the coins before this runs. The buttons appear 2 seconds later.
    /// </summary>
    public void ShowLose()
    {
        Time.timeScale = 1;
        txtTotalCoinLose.text = goldCount.ToString();
        txtTotalScoreLose.text = iScore.ToString();
        if (iScore > PlayerPrefs.GetInt(Tags.prefs_high_score, 0))
        {
            PlayerPrefs.SetInt(Tags.prefs_high_score, iScore);
        }
        DialogLose.SetActive(true);
        if (LevelManager.SelectedLevel == 5)
        {
            FireBaseLogEvent.LogEventFloatParameter("Failed", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 10)
        {
            FireBaseLogEvent.LogEventFloatParameter("Failed", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 15)
        {
            FireBaseLogEvent.LogEventFloatParameter("Failed", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 20)
        {
            FireBaseLogEvent.LogEventFloatParameter("Failed", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 24)
        {
            FireBaseLogEvent.LogEventFloatParameter("Failed", "LevelSpecial", LevelManager.SelectedLevel);
        }
        else if (LevelManager.SelectedLevel == 11)
        {
            FireBaseLogEvent.LogEventFloatParameter("Failed", "LevelSpecial", LevelManager.SelectedLevel);
        }
        if (_shopManager.totalBom - _shopManager.countBom > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingBom");
        }
        if (_shopManager.totalDoubleCoin - _shopManager.countDoubleCoin > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingDoubleCoin");
        }
        if (_shopManager.totalMagnet - _shopManager.countMagnet > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingMagnet");
        }
        if (_shopManager.totalShield - _shopManager.countShield > 0)
        {
            FireBaseLogEvent.LogEventNoParameter("MissingShield");
        }
        Invoke("showButtonLose", 2);
    }
    void showButtonLose()
    {
        lose_controller.ButtonShow();
    }
    /// <summary>
    /// Starts the left bank. If the ship is banked right, it first plays the right bank backwards
    /// (speed -1) from its current progress so the ship returns through its own pose.
    /// </summary>
    void ShipLeft()
    {
        float current = 0;
        if (_animator.GetBool(Hashes.rightState))
        {
            _animator.SetBool(Hashes.idleState, true);
            _animator.SetBool(Hashes.leftState, true);
            current = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _animator.speed = -1;
            _animator.Play(Hashes.rightState, 0, current);
        }
        else
        {
            _animator.speed = 1;
            _animator.SetBool(Hashes.leftState, true);
        }
    }
    /// <summary>
    /// Mirror of ShipLeft: a left bank is played backwards from its current progress before the
    /// right bank begins.
    /// </summary>
    void ShipRight()
    {
        float current = 0;
        if (_animator.GetBool(Hashes.leftState))
        {
            _animator.SetBool(Hashes.idleState, true);
            _animator.SetBool(Hashes.rightState, true);
            current = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _animator.speed = -1;
            _animator.Play(Hashes.leftState, 0, current);
        }
        else
        {
            _animator.speed = 1;
            _animator.SetBool(Hashes.rightState, true);
        }
    }
    /// <summary>
    /// Plays whichever bank is set backwards from its current progress, easing the ship back toward
    /// level flight.
    /// </summary>
    void ShipIdle()
    {
        float current = 0;
        if (_animator.GetBool(Hashes.rightState))
        {
            current = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _animator.speed = -1;
            _animator.Play(Hashes.rightState, 0, current);
        }
        if (_animator.GetBool(Hashes.leftState))
        {
            current = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _animator.speed = -1;
            _animator.Play(Hashes.leftState, 0, current);
        }
    }
    /// <summary>
    /// Plays the return from a left turn, waits a third of a second in scaled time, then starts the
    /// right turn.
    /// </summary>
    IEnumerator ShipLeftToRight()
    {
        _animator.Play(Hashes.turnLeftBackState, 0, 0);
        yield return new WaitForSeconds(1f / 3f);
        _animator.Play(Hashes.turnRightState, 0, 0);
        yield return null;
    }
    IEnumerator ShipRightToLeft()
    {
        _animator.Play(Hashes.turnRightBackState, 0, 0);
        yield return new WaitForSeconds(1f / 3f);
        _animator.Play(Hashes.turnLeftState, 0, 0);
        yield return null;
    }
    /// <summary>
    /// Plays the return clip from the mirrored point of the turn clip. Example: a turn 0.3 through
    /// its clip returns from 0.7, so the ship unwinds from the pose it reached. Both idle flags
    /// clear, so a second call does nothing until a new turn.
    /// </summary>
    void LeftToIdle()
    {
        if (lefttoIdle)
        {
            lefttoIdle = righttoIdle = false;
            left = right = true;
            var firstProgress = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _animator.Play(Hashes.turnLeftBackState, 0, 1 - firstProgress);
        }
    }
    void RightToIdle()
    {
        if (righttoIdle)
        {
            lefttoIdle = righttoIdle = false;
            left = right = true;
            var firstProgress = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            _animator.Play(Hashes.turnRightBackState, 0, 1 - firstProgress);
        }
    }
    /// <summary>
    /// Starts the right-turn clip from its beginning once per gesture; later calls do nothing until
    /// an idle return sets the flags again.
    /// </summary>
    void TurnRight()
    {
        if (right)
        {
            left = right = false;
            lefttoIdle = righttoIdle = true;
            _animator.Play(Hashes.turnRightState, 0, 0);
        }
    }
    void TurnLeft()
    {
        if (left)
        {
            left = right = false;
            lefttoIdle = righttoIdle = true;
            _animator.Play(Hashes.turnLeftState, 0, 0);
        }
    }
    Coroutine coroutineGetTouch = null;
    bool useItem;
    Coroutine _checkTouchMove;
    bool startDelay = false;
    float touchSpeed;
    float delaytimeTouch = 0.5f;
    public bool allowControll;
    public GameObject _DoubleCoinEffect;
    public GameObject NuclearBom;
    float canvasPlayerPositionX;
    /// <summary>
    /// Ignores multi-touch and any touch while control is off. A plain touch starts following the
    /// finger at once. After an item button set useItem, movement waits in CheckTouchMove until the
    /// finger drags, so tapping an item does not pull the ship toward the button.
    /// </summary>
    public void GetTouchDown()
    {
        if (Input.touchCount < 2 && allowControll)
        {
            CanvasPlayerController.Play(Hashes.fadeout);
            timeManager.UnDoSlowMotion();
            if (!useItem)
            {
                if (coroutineGetTouch != null)
                {
                    StopCoroutine(coroutineGetTouch);
                }
                coroutineGetTouch = StartCoroutine(GetTouchMove());
            }
            else
            {
                // In relative mode the offset between finger and ship is captured at press, so the
                // ship keeps its distance instead of jumping under the finger.
                if (ManagerGame.TouchMore)
                    distanceToFinger = _myTransform.position - new Vector3(main_camera.ScreenToWorldPoint(Input.GetTouch(0).position).x, main_camera.ScreenToWorldPoint(Input.GetTouch(0).position).y, 0);
                if (_checkTouchMove != null)
                {
                    StopCoroutine(_checkTouchMove);
                }
                _checkTouchMove = StartCoroutine(CheckTouchMove());
            }
        }
    }
    /// <summary>
    /// Polls each frame until the first touch reports Moved, then starts the follow coroutine and
    /// clears useItem so later touches move the ship straight away.
    /// </summary>
    IEnumerator CheckTouchMove()
    {
        while (true)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (coroutineGetTouch != null)
                {
                    StopCoroutine(coroutineGetTouch);
                }
                coroutineGetTouch = StartCoroutine(GetTouchMove());
                useItem = false;
                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// On release it shows the player canvas, enters slow motion, stops following the finger, and
    /// unwinds the turn on the side given by the last target position.
    /// </summary>
    public void GetTouchUp()
    {
        if (Input.touchCount < 2 && allowControll)
        {
            CanvasPlayer.SetActive(true);
            CanvasPlayerController.Play(Hashes.fadein);
            timeManager.DoSlowMotion();
            if (coroutineGetTouch != null)
            {
                StopCoroutine(coroutineGetTouch);
            }
            if (_myTransform.position.x < mousePos.x)
                RightToIdle();
            else
                LeftToIdle();
        }
    }
    /// <summary>
    /// Follows the finger each frame until control is switched off. The mouse-button checks work on
    /// touch devices because Unity also raises mouse events for the first touch by default.
    /// </summary>
    public IEnumerator GetTouchMove()
    {
        touchSpeed = 1;
        while (allowControll)
        {
            if (ManagerGame.TouchMore)
            {
                if (Input.touchCount == 1)
                {
                    if (Input.GetMouseButtonDown(0) && Time.timeScale != 0)
                    {
                        distanceToFinger = _myTransform.position -
                                                new Vector3(main_camera.ScreenToWorldPoint(Input.GetTouch(0).position).x,
                                                main_camera.ScreenToWorldPoint(Input.GetTouch(0).position).y, 0);
                    }
                    // Relative mode: the target is the finger plus the offset captured at press.
                    // With moveSpeed 50 the MoveTowards step reaches the target in one frame.
                    mousePos = main_camera.ScreenToWorldPoint(Input.GetTouch(0).position) + distanceToFinger;
                    if (Input.GetMouseButton(0) && Time.timeScale != 0)
                    {
                        // Within 0.1 units horizontally the ship unwinds to idle instead of
                        // starting a turn, which stops the animation flickering while the finger
                        // is nearly still.
                        if (Mathf.Abs(mousePos.x - _myTransform.position.x) < 0.1f)
                        {
                            if (_myTransform.position.x < mousePos.x)
                                RightToIdle();
                            else
                                LeftToIdle();
                        }
                        else if (_myTransform.position.x < mousePos.x)
                            TurnRight();
                        else
                            TurnLeft();
                        _myTransform.position = Vector2.MoveTowards(_myTransform.position, mousePos, moveSpeed);
                        // Clamps to the view and flattens z to 0.
                        _myTransform.position = new Vector3(Mathf.Clamp(_myTransform.position.x, -RangeCamera.x, RangeCamera.x),
                                                              Mathf.Clamp(_myTransform.position.y, -RangeCamera.y, RangeCamera.y), 0);
                        // When the clamp has pinned the ship to an edge, the offset is re-captured
                        // so that moving the finger back moves the ship at once instead of after
                        // the finger returns to where it first was.
                        if ((_myTransform.position.x > 0 ? _myTransform.position.x : -_myTransform.position.x) >= RangeCamera.x
                            || (_myTransform.position.y > 0 ? _myTransform.position.y : -_myTransform.position.y) >= RangeCamera.y)
                        {
                            distanceToFinger = _myTransform.position -
                                                    new Vector3(main_camera.ScreenToWorldPoint(Input.GetTouch(0).position).x,
                                                    main_camera.ScreenToWorldPoint(Input.GetTouch(0).position).y, 0);
                        }
                    }
                    if (Input.GetMouseButtonUp(0) && Time.timeScale != 0)
                    {
                        if (_myTransform.position.x < mousePos.x)
                            RightToIdle();
                        else
                            LeftToIdle();
                    }
                }
            }
            else
            {
                // Fixed-offset mode: the ship always aims 0.75 units above the finger.
                distanceToFinger = default_distanceToFinger;
                if (Input.touchCount == 1)
                {
                    mousePos = main_camera.ScreenToWorldPoint(Input.mousePosition) + distanceToFinger;
                    // touchSpeed is multiplied by 1.5 every frame before use, so frame n moves
                    // 1.5^n units per second: 1.5 on the first frame, about 38 on the ninth, and
                    // capped at 50 from the tenth, which gives an eased start.
                    touchSpeed *= 1.5f;
                    touchSpeed = Mathf.Clamp(touchSpeed, 0, moveSpeed);
                    if (Input.GetMouseButton(0) && Time.timeScale != 0)
                    {
                        if (Mathf.Abs(mousePos.x - _myTransform.position.x) < 0.1f)
                        {
                            if (_myTransform.position.x < mousePos.x)
                                RightToIdle();
                            else
                                LeftToIdle();
                        }
                        else if (_myTransform.position.x < mousePos.x)
                            TurnRight();
                        else
                            TurnLeft();

                        // Converting to Vector2 drops z, so the ship stays on the z = 0 plane even
                        // though ScreenToWorldPoint returns the camera's z.
                        _myTransform.position = Vector2.MoveTowards(_myTransform.position, mousePos, touchSpeed * Time.deltaTime);

                    }
                }
            }

            yield return null;
        }
    }
    /// <summary>
    /// Entry animation: the ship starts below the screen at y -8 and rises 0.1 units per frame to
    /// (0, -3), the same point the resume methods use. Control and the first weapon are enabled
    /// only when it arrives.
    /// </summary>
    IEnumerator threadAppear()
    {
        _myTransform.position = new Vector2(0, -8);
        Vector3 target = new Vector3(0, -3, 0);
        while (Vector3.Distance(_myTransform.position, target) > 0.1f)
        {
            Vector3 newPos = Vector3.MoveTowards(_myTransform.position, target, 0.1f);
            _myTransform.position = newPos;
            yield return newPos;
        }
        allowControll = true;
        WeaponType = GameConfig.DEFAULT_WEAPON;
        Weapons[0].SetActive(true);
    }
    /// <summary>
    /// Starts a run: it switches music, reloads the banked coin total from prefs, starts the entry
    /// animation, draws the item counters, hides the shop and start button, spawns the first wave
    /// and enables the touch surface.
    /// </summary>
    public void StartGame()
    {
        SoundManager.Play(Tags.audio_gameplay);
        CanvasPlayerController.Play(Hashes.fadeout);
        SetStatusUpdateMax(ShipManager.CollectionShip[ShipUsing].maxUpgradeWeapon);
        SoundManager.Stop(Tags.audio_main);
        SoundManager.Play(Tags.audio_startgame);
        ManagerGame.COIN = PlayerPrefs.GetInt(Tags.prefs_total_coin);
        StartCoroutine(threadAppear());
        SetCountUtils(imgCountShieldUtil, _shopManager.countShield);
        SetCountUtils(imgCountDoubleCoinUtil, _shopManager.countDoubleCoin);
        SetCountUtils(imgCountBomUtil, _shopManager.countBom);
        SetCountUtils(imgCountMagnetUtil, _shopManager.countMagnet);
        ShopNow.SetActive(false);
        btnStartGame.SetActive(false);
        _levelManager.SpawnEnemyWave(GameConfig.BEGIN_WAVE);
        _getEventTouchObj.SetActive(true);
        // Snapshot of item counts at the start, compared with the remaining counts at the end to
        // log which items were used.
        _shopManager.totalBom = _shopManager.countBom;
        _shopManager.totalShield = _shopManager.countShield;
        _shopManager.totalDoubleCoin = _shopManager.countDoubleCoin;
        _shopManager.totalMagnet = _shopManager.countMagnet;
    }
    /// <summary>
    /// useItem is set before the count check, so even a tap with no shields left makes the next
    /// touch-down wait for a drag. When a shield is available, its length comes from the current
    /// shield upgrade and any earlier countdown is replaced.
    /// </summary>
    public void UseShield()
    {
        useItem = true;
        SoundManager.Play(Tags.audio_click);
        if (_shopManager.countShield > 0)
        {
            CanvasPlayerController.Play(Hashes.fadeout);
            timeManager.UnDoSlowMotion();
            _shopManager.countShield--;
            SetCountUtils(imgCountShieldUtil, _shopManager.countShield);
            isHurt = false;
            float time_using = _specialItemManager.ShieldUpgrade[_specialItemManager.ShieldCurrentUpgrade].timeUsing;
            if (_threatshield != null)
            {
                StopCoroutine(_threatshield);
                Shield.SetActive(false);
            }
            _threatshield = thread_return_shield(time_using);
            StartCoroutine(_threatshield);
            Shield.SetActive(true);
        }
    }
    /// <summary>
    /// Protection lasts _time plus 0.2 seconds: a steady wait of _time - 0.6, then eight 0.1-second
    /// blink steps. Example: 3 seconds gives 2.4 steady, 0.8 blinking, and damage returns at 3.2.
    /// WaitForSeconds uses scaled time, so slow motion lengthens it.
    /// </summary>
    IEnumerator thread_return_shield(float _time)
    {
        yield return new WaitForSeconds(_time - 0.6f);
        WaitForSeconds delay = new WaitForSeconds(0.1f);
        Shield.SetActive(false);
        yield return delay;
        Shield.SetActive(true);
        yield return delay;
        Shield.SetActive(false);
        yield return delay;
        Shield.SetActive(true);
        yield return delay;
        Shield.SetActive(false);
        yield return delay;
        Shield.SetActive(true);
        yield return delay;
        Shield.SetActive(false);
        yield return delay;
        Shield.SetActive(true);
        yield return delay;
        Shield.SetActive(false);
        isHurt = true;
    }
    /// <summary>
    /// Same flow as the other items: mark the tap as an item use, spend one charge, update the
    /// counter and start the timed effect.
    /// </summary>
    public void UseMagnet()
    {
        useItem = true;
        SoundManager.Play(Tags.audio_click);
        if (_shopManager.countMagnet > 0)
        {
            CanvasPlayerController.Play(Hashes.fadeout);
            timeManager.UnDoSlowMotion();
            _shopManager.countMagnet--;
            SetCountUtils(imgCountMagnetUtil, _shopManager.countMagnet);
            bMagnet = true;
            particleMagnet.SetActive(true);
            // The boost end is scheduled with Invoke on scaled time, so slow motion stretches it.
            // A second use before it ends replaces the pending end, so the boost runs its full time.
            CancelInvoke("ReturnMagnet");
            Invoke("ReturnMagnet", _specialItemManager.MagnetUpgrade[_specialItemManager.MagnetcurrentUpgrade].timeUsing);
        }
    }
    /// <summary>
    /// Ends the magnet effect when its Invoke timer fires.
    /// </summary>
    void ReturnMagnet()
    {
        bMagnet = false;
        particleMagnet.SetActive(false);
    }
    /// <summary>
    /// Coins picked up while this runs count double. Cancelling before the Invoke makes a second
    /// use restart the timer rather than leave two end calls pending.
    /// </summary>
    public void UseDoubleCoin()
    {
        useItem = true;
        SoundManager.Play(Tags.audio_click);
        if (_shopManager.countDoubleCoin > 0)
        {
            CanvasPlayerController.Play(Hashes.fadeout);
            timeManager.UnDoSlowMotion();
            _shopManager.countDoubleCoin--;
            SetCountUtils(imgCountDoubleCoinUtil, _shopManager.countDoubleCoin);
            bDoubleCoin = true;
            _DoubleCoinEffect.SetActive(true);
            CancelInvoke("ReturnDoubleCoin");
            Invoke("ReturnDoubleCoin", _specialItemManager.DoubleCoinUpgrade[_specialItemManager.DoubleCoinCurrentUpgrade].timeUsing);
        }
    }
    void ReturnDoubleCoin()
    {
        bDoubleCoin = false;
        _DoubleCoinEffect.SetActive(false);
    }
    /// <summary>
    /// Spends one bomb charge and activates the bomb object if it is not already active; the bomb's
    /// effect lives on that object.
    /// </summary>
    public void UseBom()
    {
        useItem = true;
        SoundManager.Play(Tags.audio_click);
        if (_shopManager.countBom > 0)
        {
            CanvasPlayerController.Play(Hashes.fadeout);
            timeManager.UnDoSlowMotion();
            _shopManager.countBom--;
            SetCountUtils(imgCountBomUtil, _shopManager.countBom);
            if (!NuclearBom.activeSelf)
            {
                NuclearBom.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Fills the first count child images with the full sprite and the rest with the empty one.
    /// Example: five slots and count 2 light slots 0 and 1. A count of 0 or less empties all slots,
    /// and a count above the slot count fills them all.
    /// </summary>
    void SetCountUtils(GameObject imgCount, int count)
    {
        for (int i = 0; i < imgCount.transform.childCount; i++)
        {
            if (i <= count - 1)
            {
                imgCount.transform.GetChild(i).GetComponent<Image>().sprite = _energy;
            }
            else
            {
                imgCount.transform.GetChild(i).GetComponent<Image>().sprite = _energy_emty;
            }
        }
    }
    /// <summary>
    /// Keeps the player canvas under the ship but only within x -1 to 1. The Space key forces a
    /// weapon upgrade.
    /// </summary>
    void Update()
    {
        if (CanvasPlayer.activeSelf)
        {
            canvasPlayerPositionX = _myTransform.position.x;
            canvasPlayerPositionX = Mathf.Clamp(canvasPlayerPositionX, -1, 1);
            CanvasPlayer.transform.position = new Vector3(canvasPlayerPositionX, CanvasPlayer.transform.position.y, CanvasPlayer.transform.position.z);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            UpdateWeapon();
        }
    }


    /// <summary>
    /// Raises the upgrade level by one while a normal weapon (1 to 6) is held and the ship's cap is
    /// not reached, and refreshes the level icons. The lightning is re-powered to the new level.
    /// The pet spawns only at exactly level 4 and only for ships 1 and 2, so it is spawned once per
    /// run.
    /// </summary>
    public void UpdateWeapon()
    {
        if ((WeaponType == 1
              || WeaponType == 2
               || WeaponType == 3
                || WeaponType == 4
                 || WeaponType == 5
                  || WeaponType == 6))//normal weapon
        {
            if (StatusUpdate < ShipManager.CollectionShip[ShipUsing].maxUpgradeWeapon)
            {
                StatusUpdate++;
                SetStatusUpdate(StatusUpdate);
                if (WeaponType == 6)
                {
                    m_thunder.ActiveLightning(StatusUpdate);
                }
                if (StatusUpdate == 4 && ShipUsing == 1)
                {
                    PetObject = SimplePool.Spawn(prefab_pet[0], new Vector3(0, -8, 0), Quaternion.identity);
                }
                if (StatusUpdate == 4 && ShipUsing == 2)
                {
                    PetObject = SimplePool.Spawn(prefab_pet[1], new Vector3(0, -8, 0), Quaternion.identity);
                }
                if (StatusUpdate >= 7 && !HomingMissileWeapon.activeSelf)
                {
                    HomingMissileWeapon.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Mouse follow with a speed that grows with distance: (distance × 9 + 2) × fixedDeltaTime per
    /// call. Example: 1 unit away with a 0.02 step moves 0.22 units. Release enters slow motion and
    /// press leaves it.
    /// </summary>
    void MoveToMouse()
    {
        mousePos = main_camera.ScreenToWorldPoint(Input.mousePosition) + distanceToFinger;
        if (Input.GetMouseButton(0) && Time.timeScale != 0)
        {
            if (Mathf.Abs(mousePos.x - _myTransform.position.x) < 0.2f)
            {
                if (_myTransform.position.x < mousePos.x)
                    RightToIdle();
                else
                    LeftToIdle();
            }
            else if (_myTransform.position.x < mousePos.x)
                TurnRight();
            else
                TurnLeft();
            transform.position = Vector2.MoveTowards(_myTransform.position, mousePos, (Vector2.Distance(mousePos, _myTransform.position) * 9f + 2) * Time.fixedDeltaTime);
        }
        if (Input.GetMouseButtonUp(0) && Time.timeScale != 0)
        {
            timeManager.DoSlowMotion();
            if (_myTransform.position.x < mousePos.x)
                RightToIdle();
            else
                LeftToIdle();
        }
        if (Input.GetMouseButtonDown(0))
        {
            timeManager.UnDoSlowMotion();
        }
    }
    /// <summary>
    /// Mouse version of the relative mode: offset captured on press, distance-scaled speed, clamp
    /// to the view, and offset re-captured at the edges.
    /// </summary>
    void MoveToMouse2()
    {
        if (Input.GetMouseButtonDown(0) && Time.timeScale != 0)
        {
            distanceToFinger = _myTransform.position -
                                    new Vector3(main_camera.ScreenToWorldPoint(Input.mousePosition).x,
                                    main_camera.ScreenToWorldPoint(Input.mousePosition).y, 0);

        }
        mousePos = main_camera.ScreenToWorldPoint(Input.mousePosition) + distanceToFinger;

        if (Input.GetMouseButton(0) && Time.timeScale != 0)
        {
            if (Mathf.Abs(mousePos.x - _myTransform.position.x) < 0.2f)
            {
                if (_myTransform.position.x < mousePos.x)
                    RightToIdle();
                else
                    LeftToIdle();
            }
            else if (_myTransform.position.x < mousePos.x)
                TurnRight();
            else
                TurnLeft();
            _myTransform.position = Vector2.MoveTowards(_myTransform.position, mousePos, (Vector2.Distance(mousePos, _myTransform.position) * 9f + 2) * Time.fixedDeltaTime);
            _myTransform.position = new Vector3(Mathf.Clamp(transform.position.x, -RangeCamera.x, RangeCamera.x),
                                                  Mathf.Clamp(transform.position.y, -RangeCamera.y, RangeCamera.y), 0);
            if (Mathf.Abs(_myTransform.position.x) >= RangeCamera.x
                || Mathf.Abs(_myTransform.position.y) >= RangeCamera.y)
            {
                distanceToFinger = _myTransform.position -
                                        new Vector3(main_camera.ScreenToWorldPoint(Input.mousePosition).x,
                                        main_camera.ScreenToWorldPoint(Input.mousePosition).y, 0);
            }
        }
        if (Input.GetMouseButtonUp(0) && Time.timeScale != 0)
        {
            if (_myTransform.position.x < mousePos.x)
                RightToIdle();
            else
                LeftToIdle();
        }

    }

    /// <summary>
    /// After timespecialweapon seconds (4 by default) it restores the previous weapon number; it
    /// changes only WeaponType, not which weapon object is active.
    /// </summary>
    IEnumerator TimeUsingSpecialWeapon()
    {
        yield return new WaitForSeconds(timespecialweapon);
        WeaponType = lastweapon;
    }

    void ReturnWarning()
    {
        warning.SetActive(false);
    }
    /// <summary>
    /// Hides every weapon and shows the one for weaponType, which must be 1 to 6. Switching to the
    /// lightning during a boost gives it the boost strength of 10, the same value SupperPower uses.
    /// </summary>
    void ChangeWeapon(int weaponType)
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            Weapons[i].SetActive(false);
        }
        Weapons[weaponType - 1].SetActive(true);
        if (BoostEffect.activeSelf && weaponType == 6)
            m_thunder.ActiveLightning(10);
    }
    public void DecreaseDamage(float _damage)
    {
        if (isHurt)
        {
            // Flashes the warning overlay for 0.1 seconds on each hit that is applied.
            warning.SetActive(true);
            Invoke("ReturnWarning", 0.1f);
            float damage = _damage;
            // Armor scales incoming damage down. Example: a 20-damage asteroid against Armor 0.25
            // takes 20 × 0.75 = 15 health. The armor is the ship flown, ShipUsing, which is not
            // the selected one when an expired trial fell back to the last owned ship.
            damage *= 1 - ShipManager.CollectionShip[ShipUsing].Armor;
            health -= damage;
            // The clamp also keeps health from rising above 100 if the scaled damage were
            // negative.
            health = Mathf.Clamp(health, 0, 100);
            // The shown number never reads 0 while the ship is alive. Example: 0.4 health
            // truncates to 0 and is shown as 1.
            int shownHealth = (int)health;
            if (health <= 0)
            {
                shownHealth = 0;
            }
            else if (shownHealth == 0)
            {
                shownHealth = 1;
            }
            txtHealth.text = shownHealth.ToString();
            healthBar.value = health;
            // Death: the boost is hidden and damage is disabled. StopAllCoroutines also ends the
            // touch follow, the shield countdown and any super power, so the resume methods reset
            // bSupperPower themselves.
            if (health <= 0)
            {
                BoostEffect.SetActive(false);
                isHurt = false;
                m_explosion.gameObject.SetActive(true);
                m_explosion.Play();
                SoundManager.Play(Tags.audio_explosionboss);
                StopAllCoroutines();

                // The first death offers a revive. The second banks the run's coins at once, hides
                // the ship and weapons, records the active weapon slot and shows the lose screen.
                if (countRevival > 0)
                {
                    ShowRevive();
                }
                else
                {
                    SoundManager.Stop(Tags.audio_gameplay);
                    SoundManager.Play(Tags.audio_gameover);
                    _getEventTouchObj.SetActive(false);
                    timeManager.UnDoSlowMotion();
                    Time.timeScale = 1;
                    ManagerGame.COIN += goldCount;
                    PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);

                    allowControll = false;
                    _myMeshRenderer.enabled = false;
                    _myCollider.enabled = false;
                    JetEffect.SetActive(false);

                    for (int i = 0; i < Weapons.Length; i++)
                    {
                        if (Weapons[i].activeSelf)
                        {
                            Weapons[i].SetActive(false);
                            currentWeapon = i;
                        }
                    }
                    HomingMissileWeapon.SetActive(false);
                    try { PetObject.SetActive(false); } catch (Exception) { }
                    ShowLose();
                }
            }
        }
    }
    /// <summary>
    /// Adds to the run score; the label is updated only when it is assigned.
    /// </summary>
    public void AddScore(int value)
    {
        iScore += value;
        if (txtScore != null)
        {
            txtScore.text = iScore.ToString();
        }
    }
    /// <summary>
    /// Lights level icons 0 to index. Example: index 2 lights three icons. Icons above index keep
    /// their current sprite, which is enough because the level only rises within a run.
    /// </summary>
    void SetStatusUpdate(int index)
    {
        for (int i = 0; i < index + 1; i++)
        {
            LevelWeapons[i].sprite = _levelWeaponSprite;
        }
    }
    /// <summary>
    /// Shows icons 0 to max and hides the rest. Example: max 5 shows six icons.
    /// </summary>
    void SetStatusUpdateMax(int max)
    {
        for (int i = 0; i < LevelWeapons.Length; i++)
        {
            if (i < max + 1)
            {
                LevelWeapons[i].gameObject.SetActive(true);
            }
            else
            {
                LevelWeapons[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Boosts for 3 seconds of scaled time: the boost effect is shown and the lightning, if held,
    /// fires at strength 10, then drops back to the current upgrade level.
    /// </summary>
    IEnumerator SupperPower()
    {
        bSupperPower = true;
        BoostEffect.SetActive(true);
        if (WeaponType == 6)
            m_thunder.ActiveLightning(10);
        yield return new WaitForSeconds(3);
        BoostEffect.SetActive(false);
        bSupperPower = false;
        if (WeaponType == 6)
            m_thunder.ActiveLightning(StatusUpdate);
    }
    /// <summary>
    /// While the ship stays inside a boss laser, damage is applied on every fifth frame, so the
    /// rate depends on the frame rate. Example: at 60 fps a normal laser hits 12 times a second, 60
    /// health per second before armor, or 120 beyond level 24. Entering the beam also triggers the
    /// one-off hit in OnTriggerEnter2D.
    /// </summary>
    void OnTriggerStay2D(Collider2D _collider)
    {
        if (_collider.CompareTag(Tags.laser_boss) && Time.frameCount % 5 == 0)
        {
            if (LevelManager.SelectedLevel > 24)
                DecreaseDamage(10);
            else
                DecreaseDamage(5);
        }
        if (_collider.CompareTag(Tags.ultra_laser_boss) && Time.frameCount % 5 == 0)
        {
            DecreaseDamage(20);
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Any item gives 50 score and is returned to the pool at the end. A weapon item of the
        // type already held upgrades it; a different type switches weapons and keeps the current
        // level.
        if (other.CompareTag(Tags.item))
        {
            AddScore(50);
            SimplePool.Spawn(AddScoreEffect, other.transform.position, Quaternion.identity);
            SoundManager.Play(Tags.audio_eatitem);
            ItemManager _item = other.gameObject.GetComponent<ItemManager>();
            if (_item.TypeOfItem == ItemManager.ItemType.weapon1)
            {
                if (WeaponType == 1)
                {
                    UpdateWeapon();
                }
                else
                {
                    WeaponType = 1;
                    ChangeWeapon(WeaponType);
                }
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.weapon2)
            {
                if (WeaponType == 2)
                {
                    UpdateWeapon();
                }
                else
                {
                    WeaponType = 2;
                    ChangeWeapon(WeaponType);
                }
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.weapon3)
            {
                if (WeaponType == 3)
                {
                    UpdateWeapon();
                }
                else
                {
                    WeaponType = 3;
                    ChangeWeapon(WeaponType);
                }
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.weapon4)
            {
                if (WeaponType == 4)
                {
                    UpdateWeapon();
                }
                else
                {
                    WeaponType = 4;
                    ChangeWeapon(WeaponType);
                }
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.weapon5)
            {
                if (WeaponType == 5)
                {
                    UpdateWeapon();
                }
                else
                {
                    WeaponType = 5;
                    ChangeWeapon(WeaponType);
                }
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.weapomthunder)
            {
                if (WeaponType == 6)
                {
                    UpdateWeapon();
                }
                else
                {
                    WeaponType = 6;
                    ChangeWeapon(WeaponType);
                }
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.upgrade)
            {
                UpdateWeapon();
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.health)
            {
                // Health pickup adds 20, capped at 100.
                health += 20;
                health = Mathf.Clamp(health, 0, 100);
                txtHealth.text = ((int)health).ToString();
                healthBar.value = health;
            }
            else if (_item.TypeOfItem == ItemManager.ItemType.supperpower)
            {
                // A new super-power pickup stops the running one so its 3 seconds start over.
                if (coroutineSupperPower != null)
                {
                    StopCoroutine(coroutineSupperPower);
                }
                coroutineSupperPower = SupperPower();
                StartCoroutine(coroutineSupperPower);
            }
            SimplePool.Despawn(other.gameObject);
        }
        
        else if (other.CompareTag(Tags.bulletenemy))
        {
            // Enemy bullets carry their damage on one of two component types; the first one
            // present is used.
            if (other.gameObject.GetComponent<BulletEnemy>() != null)
            {
                DecreaseDamage(other.gameObject.GetComponent<BulletEnemy>().Damage);
            }
            else
            {
                DecreaseDamage(other.gameObject.GetComponent<BulletEnemySpecial>().Damage);
            }
        }
        else if (other.CompareTag(Tags.bulletenemy2))
        {
            DecreaseDamage(other.gameObject.GetComponent<Bullet_bossC1_1>().Damage);
        }
        else if (other.CompareTag(Tags.bullet_torque_enemy))
        {
            DecreaseDamage(other.gameObject.GetComponent<Bullet_Torque>().Damage);
        }
        
        else if (other.CompareTag(Tags.rocket_enemy))
        {
            Homing_Missile_boss4_3 homing_boss = other.gameObject.GetComponent<Homing_Missile_boss4_3>();
            if (homing_boss != null)
            {
                DecreaseDamage(homing_boss.Damage);
            }
            else
            {
                DecreaseDamage(other.gameObject.GetComponent<Random_Missile_boss4_3>().Damage);
            }
        }
 
        else if (other.CompareTag(Tags.chicken))
        {
            DecreaseDamage(10);
        }
        else if (other.CompareTag(Tags.Enemy))
        {
            DecreaseDamage(15);
        }
        else if (other.CompareTag(Tags.asteriod))
        {
            DecreaseDamage(20);
        }


        else if (other.CompareTag(Tags.coin))
        {
            // Coin pickups add score by type and count double while bDoubleCoin is set. Example:
            // copperCount 1 with double active becomes 3, rolls to 1 copper and one more silver.
            // Each counter gains at most 2 per pickup, so a single roll-over keeps it below 2.
            Coins _coin = other.GetComponent<Coins>();
            int multi = 1;
            if (bDoubleCoin)
            {
                multi = 2;
            }
            if (_coin.type == Coins.coin_type.copper)
            {
                AddScore(5);
                copperCount += multi;
                if(copperCount >= 2)
                {
                    copperCount -= 2;
                    silverCount++;
                }
                if (silverCount >= 2)
                {
                    silverCount -= 2;
                    goldCount++;
                    txtCoin.text = goldCount.ToString();
                }

            }
            else if (_coin.type == Coins.coin_type.silver)
            {
                AddScore(10);
                silverCount += multi;
                if (silverCount >= 2)
                {
                    silverCount -= 2;
                    goldCount++;
                    txtCoin.text = goldCount.ToString();
                }
            }
            else
            {
                AddScore(15);
                goldCount += multi;
                txtCoin.text = goldCount.ToString();
            }
        }


        else if (other.CompareTag(Tags.blackhole))
        {
            // 1000 damage kills unless armor reduces it below 100, which needs armor above 0.9.
            DecreaseDamage(1000);
        }
        else if (other.CompareTag(Tags.ultra_laser_boss))
        {
            DecreaseDamage(50);
        }
        else if (other.CompareTag(Tags.laser_boss))
        {
            DecreaseDamage(10);
        }
    }
}
