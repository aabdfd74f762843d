/*
 * Handles the menus and button presses of the home, map and level scenes. Each public handler
 * takes a string event name from a UI button and picks its branch by string comparison, and most
 * of them play a click sound first. Sound, music and movement-type choices are saved in
 * PlayerPrefs and applied to SoundManager, ManagerGame.TouchMore and the overlay images of
 * whichever menu was used, so the setting and pause menus each re-read the prefs before they are
 * shown. Pausing works through Time.timeScale: 0 while a menu is up and 1 when it is hidden. Most
 * scene changes go through LoadSelectedScene, and restarts first despawn pooled objects with
 * CollectGameobject.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityAndroid.UtilLib;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Inspector flags for the scene this instance sits in: HomeScene makes Start apply saved
    /// settings to the setting menu, and MapScene lets Escape return home.
    /// </summary>
    public bool HomeScene;
    public bool MapScene;
    public GameObject menuPause2, menuLose2;

    /// <summary>
    /// ShowMenu and HideMenu read these static fields; Start copies the Inspector's menuPause2 and
    /// menuLose2 into them.
    /// </summary>
    private static GameObject menuPause, menuLose;
    /// <summary>
    /// Needs an Animator with a "CloseLoading" state, which LoadSelectedScene plays.
    /// </summary>
    public GameObject loadingobject;

    /// <summary>
    /// Overlays shown while sound or music is off. The setting menu and the pause menu each have
    /// their own pair, and each pair is kept in sync only by its own menu's code.
    /// </summary>
    [SerializeField]
    GameObject offSoundSetting;
    [SerializeField]
    GameObject offMusicSetting;

    [SerializeField]
    GameObject offsoundPause;
    [SerializeField]
    GameObject offmusicPause;

    /// <summary>
    /// Movement-type buttons. The selected one is tinted white (255) and the other grey (90).
    /// </summary>
    [SerializeField]
    Image MoveType1Setting;
    [SerializeField]
    Image MoveType2Setting;

    [SerializeField]
    Image MoveType1Pause;
    [SerializeField]
    Image MoveType2Pause;

    [SerializeField]
    GameObject MenuSetting;
    [SerializeField]
    GameObject MenuPause;
    [SerializeField]
    GameObject MenuWin;
    [SerializeField]
    GameObject MenuLose;
    [SerializeField]
    GameObject MenuQuit;

    [SerializeField]
    GameObject MenuRestart;

    /// <summary>
    /// Optional; when it is null, MenuWinLoseClickEvent shows no ads.
    /// </summary>
    public AdmobManager _admob;


    void Start()
    {
        // Time.timeScale is global and carries over scene loads, so a scene left while paused
        // would otherwise start frozen.
        Time.timeScale = 1;
        // ShowMenu and HideMenu read the static copies, so calling them before this Start runs
        // finds null. If several UIManagers exist, the one whose Start runs last wins.
        menuPause = menuPause2;
        menuLose = menuLose2;

        if (HomeScene)
        {
            LoadSettingPrefs();
        }
    }

    void Update()
    {
        // Unity reports the Android back key as KeyCode.Escape, and this only acts in the map
        // scene.
        if (Input.GetKeyDown(KeyCode.Escape) && MapScene)
        {
            MapClickEvent("home");
        }
    }

    public void MapClickEvent(string clickeventname)
    {
        SoundManager.Play(Tags.audio_click);

        if (clickeventname == "home")
        {
            LoadSelectedScene("Home");
        }
        else if (clickeventname == "shop")
        {
            LoadSelectedScene("Shop");
            // Tells the shop scene to return to the map.
            ManagerGame.BACK_SCENE_NAME = "Map";
        }
    }

    /// <summary>
    /// Static, so any script can open these menus without holding a UIManager. Setting timeScale to
    /// 0 halts physics and scaled time until HideMenu sets it back to 1. A name other than "pause"
    /// or "lose" only plays the click sound.
    /// </summary>
    public static void ShowMenu(string menuname)
    {
        SoundManager.Play(Tags.audio_click);

        if (menuname == "pause")
        {
            menuPause.SetActive(true);
            Time.timeScale = 0;
        }

        else if (menuname == "lose")
        {
            menuLose.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public static void HideMenu(string menuname)
    {
        SoundManager.Play(Tags.audio_click);

        if (menuname == "pause")
        {
            menuPause.SetActive(false);
            Time.timeScale = 1;
        }

        else if (menuname == "lose")
        {
            menuLose.SetActive(false);
            Time.timeScale = 1;
        }
    }

    public void LevelClickEvent(string clickeventname)
    {
        SoundManager.Play(Tags.audio_click);

        if (clickeventname == "map")
        {
            SceneManager.LoadScene("Map");
        }
        else if (clickeventname == "restart")
        {
            CollectGameobject();
            // Reloads the current scene by build index at once, without the loading animation,
            // after the pooled objects are despawned.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else if (clickeventname == "pause")
        {
            ShowMenu("pause");
        }
        else if (clickeventname == "continue")
        {
            HideMenu("pause");
        }
    }

    /// <summary>
    /// Does not call SceneManager itself. It leaves the target name in ManagerGame.SCENE_NAME and
    /// starts the "CloseLoading" animation on the loading object.
    /// </summary>
    void LoadSelectedScene(string namescene)
    {
        SoundManager.Play(Tags.audio_click);
        loadingobject.SetActive(true);
        ManagerGame.SCENE_NAME = namescene;
        loadingobject.GetComponent<Animator>().Play("CloseLoading");
    }

    #region setting menu
    public void SettingClickEvent(string EventName)
    {
        SoundManager.Play(Tags.audio_click);

        if (EventName == "sound")
        {
            // A saved value of 1 means off. A missing key reads as 0, so sound counts as on by
            // default. For example, with 1 saved, a press hides the overlay, saves 0, turns sound
            // on and toasts state 1.
            if (PlayerPrefs.GetInt(Tags.audio_offsound) == 1)
            {
                offSoundSetting.SetActive(false);
                PlayerPrefs.SetInt(Tags.audio_offsound, 0);
                SoundManager.OnSound();

                ToastAndroid.showSoundState(1);
            }
            else
            {
                offSoundSetting.SetActive(true);
                PlayerPrefs.SetInt(Tags.audio_offsound, 1);
                SoundManager.OffSound();

                ToastAndroid.showSoundState(0);
            }
        }

        else if (EventName == "music")
        {
            if (PlayerPrefs.GetInt(Tags.audio_offmusic) == 1)
            {
                offMusicSetting.SetActive(false);
                PlayerPrefs.SetInt(Tags.audio_offmusic, 0);
                SoundManager.OnMusic();

                ToastAndroid.showBackgroundMusicState(1);
            }
            else
            {
                offMusicSetting.SetActive(true);
                PlayerPrefs.SetInt(Tags.audio_offmusic, 1);
                SoundManager.OffMusic();
                ToastAndroid.showBackgroundMusicState(0);
            }
        }

        else if (EventName == "movetype1")
        {
            // Repaints both buttons so that only the chosen type stays white.
            MoveType1Setting.color = new Color32(255, 255, 255, 255);
            MoveType2Setting.color = new Color32(90, 90, 90, 255);

            PlayerPrefs.SetInt("SelectedMoveType", 0);
            // The change takes effect at once through TouchMore and is also saved so
            // LoadSettingPrefs can restore it later.
            ManagerGame.TouchMore = false;

            FireBaseLogEvent.LogEventNoParameter("SwitchToMoveType1");
        }

        else if (EventName == "movetype2")
        {
            MoveType1Setting.color = new Color32(90, 90, 90, 255);
            MoveType2Setting.color = new Color32(255, 255, 255, 255);

            PlayerPrefs.SetInt("SelectedMoveType", 1);
            ManagerGame.TouchMore = true;

            FireBaseLogEvent.LogEventNoParameter("SwitchToMoveType2");
        }

        else if (EventName == "done")
        {
            // Playing from normalized time 0 on layer 0 restarts the "hide" state even if it is
            // already running.
            MenuSetting.GetComponent<Animator>().Play("hide", 0, 0f);
        }

        else if (EventName == "leaderbroad")
        {
            ToastAndroid.MissingLeaderboard();

        }

        else if (EventName == "facebook")
        {
            AppRate.shareApp();
        }
    }

    void LoadSettingPrefs()
    {
        if (PlayerPrefs.GetInt(Tags.audio_offsound) == 1)
        {
            offSoundSetting.SetActive(true);
        }
        else
        {
            offSoundSetting.SetActive(false);
        }

        if (PlayerPrefs.GetInt(Tags.audio_offmusic) == 1)
        {
            offMusicSetting.SetActive(true);
        }
        else
        {
            offMusicSetting.SetActive(false);
        }

        // TouchMore is true only for a saved value of 1. A missing key gives 0, which means
        // movement type 1.
        ManagerGame.TouchMore = PlayerPrefs.GetInt("SelectedMoveType") == 1;
        if (PlayerPrefs.GetInt("SelectedMoveType") == 0)
        {
            MoveType1Setting.color = new Color32(255, 255, 255, 255);
            MoveType2Setting.color = new Color32(90, 90, 90, 255);
        }
        else
        {
            MoveType1Setting.color = new Color32(90, 90, 90, 255);
            MoveType2Setting.color = new Color32(255, 255, 255, 255);
        }
    }
    #endregion

    #region pause Menu
    public void MenuPauseClickEvent(string EventName)
    {
        SoundManager.Play(Tags.audio_click);

        if (EventName == "sound")
        {
            if (PlayerPrefs.GetInt(Tags.audio_offsound) == 1)
            {
                offsoundPause.SetActive(false);
                PlayerPrefs.SetInt(Tags.audio_offsound, 0);
                SoundManager.OnSound();

                ToastAndroid.showSoundState(1);
            }
            else
            {
                offsoundPause.SetActive(true);
                PlayerPrefs.SetInt(Tags.audio_offsound, 1);
                SoundManager.OffSound();

                ToastAndroid.showSoundState(0);
            }
        }

        else if (EventName == "music")
        {
            if (PlayerPrefs.GetInt(Tags.audio_offmusic) == 1)
            {
                offmusicPause.SetActive(false);
                PlayerPrefs.SetInt(Tags.audio_offmusic, 0);
                SoundManager.OnMusic();

                ToastAndroid.showBackgroundMusicState(1);
            }
            else
            {
                offmusicPause.SetActive(true);
                PlayerPrefs.SetInt(Tags.audio_offmusic, 1);
                SoundManager.OffMusic();
                ToastAndroid.showBackgroundMusicState(0);
            }
        }

        else if (EventName == "movetype1")
        {
            MoveType1Pause.color = new Color32(255, 255, 255, 255);
            MoveType2Pause.color = new Color32(90, 90, 90, 255);

            PlayerPrefs.SetInt("SelectedMoveType", 0);
            ManagerGame.TouchMore = false;

            FireBaseLogEvent.LogEventNoParameter("SwitchToMoveType1");
        }

        else if (EventName == "movetype2")
        {
            MoveType1Pause.color = new Color32(90, 90, 90, 255);
            MoveType2Pause.color = new Color32(255, 255, 255, 255);

            PlayerPrefs.SetInt("SelectedMoveType", 1);
            ManagerGame.TouchMore = true;

            FireBaseLogEvent.LogEventNoParameter("SwitchToMoveType2");
        }

        else if (EventName == "pause")
        {
            // The prefs are read before the panel is activated, so its first visible frame already
            // shows changes made from the setting menu.
            LoadPauseSettingPrefs();
            MenuPause.SetActive(true);
            Time.timeScale = 0;
        }

        else if (EventName == "home")
        {
            MenuPause.SetActive(false);
            // Quit and restart both swap the pause panel for a confirmation panel, and their
            // cancel branches bring the pause panel back.
            MenuQuit.SetActive(true);
        }

        else if (EventName == "restart")
        {
            MenuPause.SetActive(false);
            MenuRestart.SetActive(true);
        }

        else if (EventName == "okquit")
        {
            // Level 11 stores the quit time as local time text in the invariant culture's format,
            // and whatever reads "lastplaybonus" must parse it in that same format.
            if (LevelManager.SelectedLevel == 11)
            {
                PlayerPrefs.SetString("lastplaybonus", System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
            }
            // Set before leaving to the map, here and in MenuWinLoseClickEvent's "map" branch.
            MapManager.showrate = true;
            LoadSelectedScene("Map");
        }

        else if (EventName == "cancelquit")
        {
            MenuQuit.GetComponent<Animator>().Play("hide", 0, 0f);
            MenuPause.SetActive(true);
        }

        else if (EventName == "okrestart")
        {
            // Despawns the tagged pooled objects before the reload, then reloads by scene name
            // through the loading animation.
            CollectGameobject();
            LoadSelectedScene(SceneManager.GetActiveScene().name);
        }

        else if (EventName == "cancelrestart")
        {
            MenuRestart.GetComponent<Animator>().Play("hide", 0, 0f);
            MenuPause.SetActive(true);
        }

        else if (EventName == "resume")
        {
            //there is some bug if we did't do that , the timescale will still be 0
            Time.timeScale = 0.1f;
            MenuPause.GetComponent<Animator>().Play("hide", 0, 0f);
        }
    }

    /// <summary>
    /// Refreshes only the pause menu's overlays and tints from PlayerPrefs. Unlike
    /// LoadSettingPrefs, it leaves ManagerGame.TouchMore unchanged.
    /// </summary>
    void LoadPauseSettingPrefs()
    {
        if (PlayerPrefs.GetInt(Tags.audio_offsound) == 1)
        {
            offsoundPause.SetActive(true);
        }
        else
        {
            offsoundPause.SetActive(false);
        }

        if (PlayerPrefs.GetInt(Tags.audio_offmusic) == 1)
        {
            offmusicPause.SetActive(true);
        }
        else
        {
            offmusicPause.SetActive(false);
        }

        if (PlayerPrefs.GetInt("SelectedMoveType") == 0)
        {
            MoveType1Pause.color = new Color32(255, 255, 255, 255);
            MoveType2Pause.color = new Color32(90, 90, 90, 255);
        }
        else
        {
            MoveType1Pause.color = new Color32(90, 90, 90, 255);
            MoveType2Pause.color = new Color32(255, 255, 255, 255);
        }
    }
    #endregion
    #region menu win
    public void MenuWinLoseClickEvent(string eventname)
    {
        // These three sounds are stopped for every event name, including ones that match no
        // branch.
        SoundManager.Stop(Tags.audio_machinegun);
        SoundManager.Stop(Tags.audio_coineffect);
        SoundManager.Stop(Tags.audio_ultra_heavy_laser);

        // On level 11 the timestamp is written for any button press here, before the event name is
        // checked.
        if (LevelManager.SelectedLevel == 11)
        {
            PlayerPrefs.SetString("lastplaybonus", System.DateTime.Now.ToString(CultureInfo.InvariantCulture));
        }

        if (eventname == "map")
        {
            MapManager.showrate = true;
            LoadSelectedScene("Map");
        }
        else if (eventname == "shop")
        {
            // Owning at least 600 coins when entering the shop sets Tutorial.ContinuesTutorial.
            if (ManagerGame.COIN >= 600)
            {
                Tutorial.ContinuesTutorial = true;
            }
            ManagerGame.BACK_SCENE_NAME = "Map";
            LoadSelectedScene("Shop");
        }
        else if (eventname == "restart")
        {
            CollectGameobject();
            LoadSelectedScene(SceneManager.GetActiveScene().name);
        }

        // Random.Range(0, 100) returns an int from 0 to 99, so a visible win menu shows the
        // interstitial 80 times in 100. With the win menu inactive, it is shown on every press.
        // Both checks run for any event name.
        if (_admob != null)
        {
            if (MenuWin.activeSelf && UnityEngine.Random.Range(0, 100) < 80)
            {
                _admob.ShowInterstitial();
            }


            if (!MenuWin.activeSelf)
            {
                _admob.ShowInterstitial();
            }
        }
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so just the live chickens, coins,
    /// bullets and lasers under these eight tags are handed back to SimplePool. One tag is a
    /// literal string rather than a Tags constant.
    /// </summary>
    void CollectGameobject()
    {
        GameObject[] objs;

        objs = GameObject.FindGameObjectsWithTag(Tags.chicken);
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }

        objs = GameObject.FindGameObjectsWithTag(Tags.coin);
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }

        objs = GameObject.FindGameObjectsWithTag(Tags.bullet_player);
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }

        objs = GameObject.FindGameObjectsWithTag(Tags.bullet_ice_player);
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }

        objs = GameObject.FindGameObjectsWithTag(Tags.bullet_sin_player);
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }

        objs = GameObject.FindGameObjectsWithTag(Tags.laser_player);
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }

        objs = GameObject.FindGameObjectsWithTag(Tags.bulletenemy);
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }

        objs = GameObject.FindGameObjectsWithTag("explorebullet");
        for (int i = 0; i < objs.Length; i++)
        {
            SimplePool.Despawn(objs[i]);
        }
    }
    #endregion
}
