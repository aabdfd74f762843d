/*
 * Drives the level map screen. On wake it restores the saved ship choice, the coin and high-score
 * text, the music and each stage's lock look from PlayerPrefs. On start it returns leftover pooled
 * gameplay objects. Each frame, Update turns a short press and release into a tap, raycasts it
 * onto a stage button and hands that stage's scene name to the loading object. Lock state lives in
 * PlayerPrefs keys "unlock" plus stage number; CheckUnlockLevel reads them and Unlock writes them.
 * When stage 11 is unlocked, a stored timestamp drives a 24-hour countdown that keeps that stage
 * shown locked until it ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityAndroid.UtilLib;
using UnityEngine;
using UnityEngine.UI;

public class MapManager : MonoBehaviour
{
    public LayerMask levelmask;
    public List<GameObject> ListLevel = new List<GameObject>();
    public GameObject loadingobject;
    public Text Cointxt;
    public Text HighScoretxt;
    private bool ScrollTouch;
    public static bool showrate;
    private Vector3 mousestart, mouseend;
    /// <summary>
    /// Cooldown in seconds: 60 × 60 × 24 = 86400, one day.
    /// </summary>
    private int TimeToNextOpenBonus = 60 * 60 * 24;
    public int CurrentLevel;
    /// <summary>
    /// Seconds left in the bonus cooldown. CheckTimeSpin sets it and TimeToSpinCountDown counts it
    /// down.
    /// </summary>
    int thoigianconlai;
    [SerializeField] private Text hoursText;
    [SerializeField] private Text minuteText;
    [SerializeField] private Text secondsText;
    [SerializeField] private GameObject TimeCountDownGameobject;
    private void Awake()
    {
        ShipManager.SelectedShip = PlayerPrefs.GetInt("selectedship");

        HomeAnimationControl.HomeaToMap = false;
        // The static flag is cleared here, so the rating prompt shows once each time the flag is
        // set, not on every map load.
        if (MapManager.showrate)
        {
            MapManager.showrate = false;
            AppRate.showAppRate();
        }
        DefineFunctions.SetTextFormat(ManagerGame.COIN, Cointxt);

        DefineFunctions.SetTextFormat(PlayerPrefs.GetInt(Tags.prefs_high_score, 0), HighScoretxt);
        // Restores normal time in case the previous scene left the game paused or slowed.
        Time.timeScale = 1;
        if (!SoundManager.isPlay(Tags.audio_main))
        {
            SoundManager.Play(Tags.audio_main);
        }
        SoundManager.Stop(Tags.audio_gameplay);

        CheckUnlockLevel();
        // Kills every running DOTween tween left over from the previous scene.
        DG.Tweening.DOTween.Clear();
        // Key "unlock11" belongs to ListLevel[10], the stage that CheckTimeSpin dims during the
        // cooldown.
        if (PlayerPrefs.GetInt("unlock11") == 1)
        {
            CheckTimeSpin();
        }

    }
    void Start()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        CollectGameobject();
    }
    #region MouseInput
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mousestart = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A press and release less than 0.2 world units apart counts as a tap; longer drags
            // select nothing.
            if (Vector2.Distance(mousestart, Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 0.2f)
            {
                SelectLevel();
            }
            ScrollTouch = false;
        }
    }

    private void SelectLevel()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only colliders on levelmask within 50 units along the ray are hit.
        RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 50, levelmask);
        if (hit)
        {
            // The stage number comes from the ButtonSelectedName component, not from the
            // GameObject's own name.
            LevelManager.SelectedLevel = hit.collider.gameObject.GetComponent<ButtonSelectedName>().name;
            if (LevelManager.SelectedLevel == GameConfig.LevelComingSoon)
            {
                ToastAndroid.getDevelopmentInfo();
                return;
            }


            // Stages 5, 10, 15, 20, 24 and 11 log a LevelSpecial event. The separate check below
            // adds an S2 event for 12, 16, 20 and 24, so stages 20 and 24 log both.
            if (LevelManager.SelectedLevel==5)
            {
                FireBaseLogEvent.LogEventFloatParameter("Play", "LevelSpecial", LevelManager.SelectedLevel);
            }
            else if (LevelManager.SelectedLevel == 10)
            {
                FireBaseLogEvent.LogEventFloatParameter("Play", "LevelSpecial", LevelManager.SelectedLevel);
            }
            else if (LevelManager.SelectedLevel == 15)
            {
                FireBaseLogEvent.LogEventFloatParameter("Play", "LevelSpecial", LevelManager.SelectedLevel);
            }
            else if (LevelManager.SelectedLevel == 20)
            {
                FireBaseLogEvent.LogEventFloatParameter("Play", "LevelSpecial", LevelManager.SelectedLevel);
            }
            else if (LevelManager.SelectedLevel == 24)
            {
                FireBaseLogEvent.LogEventFloatParameter("Play", "LevelSpecial", LevelManager.SelectedLevel);
            }
            else if (LevelManager.SelectedLevel == 11)
            {
                FireBaseLogEvent.LogEventFloatParameter("Play", "LevelSpecial", LevelManager.SelectedLevel);
            }

            if (LevelManager.SelectedLevel == 12|| LevelManager.SelectedLevel == 16 || LevelManager.SelectedLevel == 20|| LevelManager.SelectedLevel == 24)
            {
                FireBaseLogEvent.LogEventFloatParameter("Play", "S2", LevelManager.SelectedLevel);
            }
            // The scene name is "level" plus the number; for example, stage 7 gives "level7".
            LoadSelectedScene("level" + LevelManager.SelectedLevel);
        }

    }
    #endregion
    /// <summary>
    /// Does not load the scene itself: it records the name in ManagerGame.SCENE_NAME and starts the
    /// loading object's CloseLoading animation state.
    /// </summary>
    private void LoadSelectedScene(string namescene)
    {
        SoundManager.Play(Tags.audio_click);
        loadingobject.SetActive(true);
        ManagerGame.SCENE_NAME = namescene;
        loadingobject.GetComponent<Animator>().Play("CloseLoading");
    }
    /// <summary>
    /// Returns to the pool every active object that carries one of eight gameplay tags, such as
    /// enemies, coins and player or enemy bullets. FindGameObjectsWithTag only finds active
    /// objects.
    /// </summary>
    private void CollectGameobject()
    {
        GameObject[] otherobject;
        otherobject = GameObject.FindGameObjectsWithTag(Tags.chicken);
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }

        otherobject = GameObject.FindGameObjectsWithTag(Tags.coin);
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }
        otherobject = GameObject.FindGameObjectsWithTag(Tags.bullet_player);
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }
        otherobject = GameObject.FindGameObjectsWithTag(Tags.bullet_ice_player);
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }
        otherobject = GameObject.FindGameObjectsWithTag(Tags.bullet_sin_player);
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }
        otherobject = GameObject.FindGameObjectsWithTag(Tags.laser_player);
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }
        otherobject = GameObject.FindGameObjectsWithTag(Tags.bulletenemy);
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }
        otherobject = GameObject.FindGameObjectsWithTag("explorebullet");
        for (int i = 0; i < otherobject.Length; i++)
        {
            SimplePool.Despawn(otherobject[i]);
        }
    }
    private void CheckUnlockLevel()
    {
        // Index 0 is skipped, so the first stage's look is never changed here. Entry i is governed
        // by key "unlock" + (i + 1); for example, ListLevel[3] uses "unlock4". Child 0 is the
        // unlocked look and child 1 the locked look. CurrentLevel ends as the highest unlocked
        // index, for example 2 if only unlock2 and unlock3 are set, and it keeps its old value if
        // none are set.
        for (int i = 1; i < ListLevel.Count; i++)
        {
            if (PlayerPrefs.GetInt("unlock" + (i + 1)) == 1)
            {
                ListLevel[i].transform.GetChild(0).gameObject.SetActive(true);
                ListLevel[i].transform.GetChild(1).gameObject.SetActive(false);
                CurrentLevel = i;
            }
            else
            {

                ListLevel[i].transform.GetChild(0).gameObject.SetActive(false);
                ListLevel[i].transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }
    private void Unlock(int numberunlock)
    {
        // Writes every flag from unlock2 up. With six entries, Unlock(3) sets unlock2 to unlock4
        // to 1 and sets unlock5 and unlock6 to 0.
        for (int i = 1; i < ListLevel.Count; i++)
        {
            if (i <= numberunlock)
            {
                PlayerPrefs.SetInt("unlock"+(i+1), 1);
            }
            else
            {
                PlayerPrefs.SetInt("unlock" + (i + 1), 0);
            }
        }
    }
    public void CheckTimeSpin()
    {
        // With no stored bonus time, there is no cooldown to show.
        if (PlayerPrefs.GetString("lastplaybonus") == string.Empty)
        {
            TimeCountDownGameobject.SetActive(false);
        }
        else
        {
            // Parses with the invariant culture it was stored in, whatever the device's language; a
            // time saved in a language's own format before reads as long ago.
            System.DateTime getdatelastplaybonus;
            // If parsing fails, the result is DateTime.MinValue, so the elapsed time is huge and
            // the cooldown counts as over.
            System.DateTime.TryParse(PlayerPrefs.GetString("lastplaybonus"), CultureInfo.InvariantCulture, DateTimeStyles.None, out getdatelastplaybonus);
            var getdatenow = System.DateTime.Now;
            var delta = getdatenow.Subtract(getdatelastplaybonus);
            if (delta.TotalSeconds >= TimeToNextOpenBonus)
            {
                TimeCountDownGameobject.SetActive(false);
                return;
            }
            else
            {
                TimeCountDownGameobject.SetActive(true);
                // During the cooldown, stage 11 gets its locked look even though its flag is set;
                // CheckUnlockLevel restores the look when the countdown ends.
                ListLevel[10].transform.GetChild(0).gameObject.SetActive(false);
                ListLevel[10].transform.GetChild(1).gameObject.SetActive(true);
                // For example, 3600 s elapsed leaves 86400 − 3600 = 82800 s to count down.
                thoigianconlai = TimeToNextOpenBonus - (int)delta.TotalSeconds;
                StartCoroutine(TimeToSpinCountDown());
            }
        }

    }

    IEnumerator TimeToSpinCountDown()
    {
        while (thoigianconlai > 0)
        {

            // The decrement comes before the display, so the first value shown is one second below
            // the start (82800 shows as 22:59:59) and the last is 00:00:00.
            thoigianconlai--;

            int hours = thoigianconlai / 3600;
            // Splits the seconds: 3725 gives 1 hour, (3725 − 3600) / 60 = 2 minutes and 3725 −
            // 3600 − 120 = 5 seconds.
            int minute = (thoigianconlai - (3600 * hours)) / 60;
            int seconds = thoigianconlai - (3600 * hours) - (60 * minute);

            // Update texts
            hoursText.text = string.Format("{0:D2}", hours);
            minuteText.text = string.Format("{0:D2}", minute);
            secondsText.text = string.Format("{0:D2}", seconds);

            // The wait uses real time, so the countdown keeps pace even when Time.timeScale
            // changes.
            yield return new WaitForSecondsRealtime(1);
        }
        // The bonus is open again: the countdown goes and the stage takes its unlock look back.
        TimeCountDownGameobject.SetActive(false);
        CheckUnlockLevel();
        yield return null;
    }
}
