/*
 * Loads a level's waves from an XML resource, spawns each wave's enemies along scene orbit paths
 * in up to three sub-waves, and moves through the waves to a boss or a win. Start copies the
 * prefab and UI references, reads the per-tier enemy stats, then parses the level file into Wave,
 * where each orbit is bound to a path from the ListWaveOrbit entry of the same wave index.
 * SpawnEnemyWave resets the counters and starts threatSpawnWave, which drops bonus items, totals
 * the entries per sub-wave and starts sub-wave 1's orbits. Each CheckTotalChicken call takes one
 * enemy off the counts and each ReportEnemyStopFly call adds one stop, and these counters decide
 * when the next sub-wave, the next wave or the ending begins.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tags = Utilities.Tags;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Scene references and prefab lists; GetLevelData copies them into the private fields at
    /// Start, so they must be assigned before play.
    /// </summary>
    public LevelData _leveldata;

    /// <summary>
    /// Enemies left in the wave: threatSpawnWave adds each orbit's entry count and each
    /// CheckTotalChicken call takes one off.
    /// </summary>
    [HideInInspector]
    public int totalenemyonrwave;

    /// <summary>
    /// Zero-based index into both Wave and ListWaveOrbit of the wave in play.
    /// </summary>
    [HideInInspector]
    public int CurrentWave;

    /// <summary>
    /// Number of wave nodes in the level file; counted up during parsing, so it is valid only after
    /// LoadLevelFromFile.
    /// </summary>
    [HideInInspector]
    public int totalwave;

    /// <summary>
    /// Set from the current wave's totalItem once its sub-wave 1 orbits have started.
    /// </summary>
    [HideInInspector]
    public int totalItemSpawn;

    [HideInInspector]
    public int totalWeaponSpawn;

    [HideInInspector]
    public int totalSuperSpawn;

    /// <summary>
    /// Indexed by the enemy type codes read from the level file; a code past the list's end throws
    /// when that entry spawns.
    /// </summary>
    private List<GameObject> ChickenPrefabs;

    /// <summary>
    /// Indexed by the type codes of an orbit in SpawnSpecialEnemy.
    /// </summary>
    private List<GameObject> BunkerPrefabs;

    private GameObject LineConnectPrefabs;

    /// <summary>
    /// Entries 0 to 5 are the pool bonus weapons are drawn from and entry 6 is the bonus upgrade
    /// item, so the list needs at least seven entries.
    /// </summary>
    [HideInInspector]
    public List<GameObject> ItemPrefabs;

    /// <summary>
    /// Level number; picks the level file, the enemy stat tier and the weapon spawn count.
    /// </summary>
    public static int SelectedLevel;

    /// <summary>
    /// Entries in the wave whose path ends with a stop, summed in threatSpawnWave.
    /// </summary>
    private int totalenemyflying;

    /// <summary>
    /// Per sub-wave count of stops expected through ReportEnemyStopFly; SpawnChicken lowers it for
    /// entries that are not expected to report.
    /// </summary>
    private int enemyflyminiwave1;

    private int enemyflyminiwave2;

    private int enemyflyminiwave3;

    /// <summary>
    /// Stop reports received in this wave; it runs on across sub-waves, so it is compared with
    /// running sums of the sub-wave flying counts.
    /// </summary>
    private int totalenemystopfly;

    private GameObject prefab_boss;

    private Player _player;

    /// <summary>
    /// Per sub-wave count of kills still needed before CheckTotalChicken moves on; SpawnChicken
    /// lowers it and SpawnEnemyEgg raises it.
    /// </summary>
    private int EnemyMiniWave1;

    private int EnemyMiniWave2;

    private int EnemyMiniWave3;

    /// <summary>
    /// Active sub-wave, 1 to 3; orbits tagged with a later sub-wave wait until this reaches their
    /// number.
    /// </summary>
    private int currentMiniWave;

    private Sprite[] spriteWaves;

    private Image txtCurrentWave;

    private Image txtTotalWave;

    private GameObject WaveEffect;

    /// <summary>
    /// Half-width of the camera view in world units minus a one-unit margin; bonus items spawn
    /// between -rangex and rangex.
    /// </summary>
    private float rangex;

    /// <summary>
    /// Half-height of the camera view; bonus items spawn just above it, off the top of the screen.
    /// </summary>
    private float rangey;

    /// <summary>
    /// One entry per wave, same index as Wave; each holds the path objects a level file's OrbitType
    /// picks from, and an optional board trigger.
    /// </summary>
    public List<WaveOrbit> ListWaveOrbit = new List<WaveOrbit>();

    /// <summary>
    /// Parsed level: one WaveData per wave, each with its orbits and their enemy entries.
    /// </summary>
    public List<WaveData> Wave = new List<WaveData>();

    /// <summary>
    /// Seven stat tiers, filled in file order by LoadEnemyTypeData and picked per enemy by level.
    /// </summary>
    private QTypeData[] QType = new QTypeData[7];

    [HideInInspector]
    public int max_super_item = 1;

    /// <summary>
    /// The same list object is handed to every black hole spawned here.
    /// </summary>
    private List<GameObject> allBlackHole = new List<GameObject>();

    /// <summary>
    /// Reads Resources/AllLevel/Level&lt;SelectedLevel&gt; and builds one WaveData per child of the
    /// root. Attributes are read by position, not by name, so their order in the file matters; each
    /// optional one falls back to a default when missing or unparsable, while a bad required one
    /// (totalItem, OrbitType, timeStart, timeDelay, enemy type) throws and stops the load.
    /// </summary>
    private void LoadLevelFromFile()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("AllLevel/Level" + SelectedLevel, typeof(TextAsset));
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);
        XmlNode documentElement = xmlDocument.DocumentElement;
        foreach (XmlNode waveNode in documentElement)
        {
            // Counted before use, so totalwave - 1 below is this wave's zero-based index.
            totalwave++;
            WaveData waveData = new WaveData();
            waveData.totalItem = int.Parse(waveNode.Attributes[0].InnerText);
            // Bonus upgrade, bonus weapon and super weapon counts default to 0.
            try
            {
                waveData.BonusUpgrade = int.Parse(waveNode.Attributes[1].InnerText);
            }
            catch
            {
                waveData.BonusUpgrade = 0;
            }
            try
            {
                waveData.BonusWeapon = int.Parse(waveNode.Attributes[2].InnerText);
            }
            catch
            {
                waveData.BonusWeapon = 0;
            }
            try
            {
                waveData.Superweapon = int.Parse(waveNode.Attributes[3].InnerText);
            }
            catch
            {
                waveData.Superweapon = 0;
            }
            foreach (XmlNode orbitNode in waveNode)
            {
                OrbitData orbitData = new OrbitData();
                orbitData.OrbitType = int.Parse(orbitNode.Attributes[0].InnerText);
                // Times parse with the invariant culture, so a decimal point reads the same under
                // any device locale.
                orbitData.timeStart = float.Parse(orbitNode.Attributes[1].InnerText, CultureInfo.InvariantCulture);
                orbitData.timeDelay = float.Parse(orbitNode.Attributes[2].InnerText, CultureInfo.InvariantCulture);
                // The sub-wave defaults to 1 and the blackhole value to 0.
                try
                {
                    orbitData.miniwave = int.Parse(orbitNode.Attributes[3].InnerText);
                }
                catch
                {
                    orbitData.miniwave = 1;
                }
                try
                {
                    orbitData.blackhole = int.Parse(orbitNode.Attributes[4].InnerText);
                }
                catch
                {
                    orbitData.blackhole = 0;
                }
                // Binds the orbit to a scene path: ListWaveOrbit needs an entry for every wave,
                // each with enough paths for every OrbitType the file uses.
                orbitData.orbitclass = ListWaveOrbit[totalwave - 1].orbit[orbitData.OrbitType].GetComponent<OrBit>();
                foreach (XmlNode enemyNode in orbitNode)
                {
                    // Each enemy node adds one entry to each of ChickenType, ListChild and
                    // listEnemyLink, so the three lists share indexes; the entry of the other kind
                    // (no children, no link) is never read.
                    orbitData.ChickenType.Add(int.Parse(enemyNode.Attributes[0].InnerText));
                    // Type 17 reads up to four child types into a ChildEgg; an absent slot becomes
                    // -1, which SpawnEnemyEgg skips.
                    if (int.Parse(enemyNode.Attributes[0].InnerText) == 17)
                    {
                        ChildEgg childEgg = new ChildEgg();
                        try
                        {
                            childEgg.enemyChild[0] = int.Parse(enemyNode.Attributes[1].InnerText);
                        }
                        catch
                        {
                            childEgg.enemyChild[0] = -1;
                        }
                        try
                        {
                            childEgg.enemyChild[1] = int.Parse(enemyNode.Attributes[2].InnerText);
                        }
                        catch
                        {
                            childEgg.enemyChild[1] = -1;
                        }
                        try
                        {
                            childEgg.enemyChild[2] = int.Parse(enemyNode.Attributes[3].InnerText);
                        }
                        catch
                        {
                            childEgg.enemyChild[2] = -1;
                        }
                        try
                        {
                            childEgg.enemyChild[3] = int.Parse(enemyNode.Attributes[4].InnerText);
                        }
                        catch
                        {
                            childEgg.enemyChild[3] = -1;
                        }
                        orbitData.ListChild.Add(childEgg);
                        orbitData.listEnemyLink.Add(new EnemyLinking { _Orbit = -1 });
                    }
                    else
                    {
                        // Other types may name an enemy to link to by orbit index and position in
                        // that orbit's enemyInOrbit, plus a delay; an orbit of -1 means no link.
                        EnemyLinking enemyLinking = new EnemyLinking();
                        try
                        {
                            enemyLinking._Orbit = int.Parse(enemyNode.Attributes[1].InnerText);
                        }
                        catch
                        {
                            enemyLinking._Orbit = -1;
                        }
                        try
                        {
                            enemyLinking.indexInOrbit = int.Parse(enemyNode.Attributes[2].InnerText);
                        }
                        catch
                        {
                            enemyLinking.indexInOrbit = -1;
                        }
                        try
                        {
                            enemyLinking.delayConnect = float.Parse(enemyNode.Attributes[3].InnerText, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            enemyLinking.delayConnect = 0f;
                        }
                        orbitData.listEnemyLink.Add(enemyLinking);
                        orbitData.ListChild.Add(new ChildEgg());
                    }
                }
                waveData.ListOrbit.Add(orbitData);
            }
            Wave.Add(waveData);
        }
    }

    /// <summary>
    /// Must run before any spawn, since every prefab and UI reference used later is read from these
    /// fields; it also loads the stat tiers.
    /// </summary>
    private void GetLevelData()
    {
        ChickenPrefabs = _leveldata.EnemyPrefabs;
        BunkerPrefabs = _leveldata.BunkerPrefabs;
        ItemPrefabs = _leveldata.ItemPrefabs;
        prefab_boss = _leveldata.prefab_boss;
        spriteWaves = _leveldata.spriteWaves;
        txtCurrentWave = _leveldata.txtCurrentWave;
        txtTotalWave = _leveldata.txtTotalWave;
        WaveEffect = _leveldata.WaveEffect;
        LineConnectPrefabs = _leveldata.LineConnectPrefabs;
        LoadEnemyTypeData();
    }

    /// <summary>
    /// Reads Resources/EnemyType; each child of the root is one tier, and its first three children
    /// give, in order, base health, bullet damage and per-wave health growth, each from its first
    /// attribute. Further children are ignored.
    /// </summary>
    private void LoadEnemyTypeData()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("EnemyType", typeof(TextAsset));
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);
        XmlNode documentElement = xmlDocument.DocumentElement;
        int typeIndex = 0;
        foreach (XmlNode typeNode in documentElement)
        {
            // Resets the tier so any value the file leaves out reads as zero.
            QType[typeIndex] = default(QTypeData);
            int valueIndex = 0;
            foreach (XmlNode valueNode in typeNode)
            {
                switch (valueIndex)
                {
                    case 0:
                        QType[typeIndex].BaseHealth = int.Parse(valueNode.Attributes[0].InnerText);
                        break;
                    case 1:
                        QType[typeIndex].BulletDamage = float.Parse(valueNode.Attributes[0].InnerText, CultureInfo.InvariantCulture);
                        break;
                    case 2:
                        QType[typeIndex].IncreaseHealth = float.Parse(valueNode.Attributes[0].InnerText, CultureInfo.InvariantCulture);
                        break;
                }
                valueIndex++;
            }
            typeIndex++;
        }
    }

    private void Start()
    {
        // Sets tutorialdone from unlock8 each time a level starts.
        if (PlayerPrefs.GetInt("unlock8") == 1)
        {
            PlayerPrefs.SetInt("tutorialdone", 1);
        }
        else
        {
            PlayerPrefs.SetInt("tutorialdone", 0);
        }
        // Spawn bounds are taken from the camera once, so a later screen size change does not
        // update them.
        rangey = Camera.main.orthographicSize;
        // rangey * Screen.width is a float before the division, so no integer division occurs;
        // size 5 at 1920x1080 gives 5 * 1920 / 1080 - 1, about 7.89.
        rangex = rangey * Screen.width / Screen.height - 1f;
        // Kills tweens still alive from an earlier scene before this level's start.
        DOTween.Clear();
        GetLevelData();
        // The player is needed only for the win screen at the end of the last wave.
        _player = GameObject.FindWithTag(Tags.player).GetComponent<Player>();
        LoadLevelFromFile();
    }

    /// <summary>
    /// Every 0.2 s, estimates the frame rate from the last frame's deltaTime and requests a lower
    /// full-screen resolution. The three checks are independent, so at 15 fps all three requests
    /// are made in turn; from 1920 wide they ask for 1280, 1129 and 960.
    /// </summary>
    private IEnumerator ResetResolution()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            if (1f / Time.deltaTime < 40f)
            {
                Screen.SetResolution(Mathf.RoundToInt(Screen.currentResolution.width / 1.5f), Mathf.RoundToInt(Screen.currentResolution.height / 1.5f), true);
            }
            if (1f / Time.deltaTime < 30f)
            {
                Screen.SetResolution(Mathf.RoundToInt(Screen.currentResolution.width / 1.7f), Mathf.RoundToInt(Screen.currentResolution.height / 1.7f), true);
            }
            if (1f / Time.deltaTime < 20f)
            {
                Screen.SetResolution(Mathf.RoundToInt(Screen.currentResolution.width / 2f), Mathf.RoundToInt(Screen.currentResolution.height / 2f), true);
            }
        }
    }

    /// <summary>
    /// Starts wave currentwave: clears shields, black holes and link lines still on screen, resets
    /// the sub-wave counters and starts threatSpawnWave.
    /// </summary>
    public void SpawnEnemyWave(int currentwave)
    {
        CollectShield();
        CollectBlackHole();
        CollecLine();
        totalenemystopfly = 0;
        CurrentWave = currentwave;
        SetTextWave(CurrentWave);
        totalenemyflying = 0;
        EnemyMiniWave1 = EnemyMiniWave2 = EnemyMiniWave3 = 0;
        enemyflyminiwave1 = enemyflyminiwave2 = enemyflyminiwave3 = 0;
        currentMiniWave = 1;
        // Stops every coroutine of this component, so no spawn, link or wave check from the
        // previous wave keeps running into this one.
        StopAllCoroutines();
        // Levels 11 to 18 get 2 or 3 because int Random.Range excludes the max; level 19 and up
        // get 1, and lower levels keep the previous value.
        if (SelectedLevel >= 11 && SelectedLevel <= 18)
        {
            totalWeaponSpawn = Random.Range(2, 4);
        }
        if (SelectedLevel >= 19)
        {
            totalWeaponSpawn = 1;
        }
        StartCoroutine(threatSpawnWave(currentwave));
    }

    /// <summary>
    /// Drops the bonus items and waits 5 s if there were any, then totals the wave's entries per
    /// sub-wave and starts only sub-wave 1's orbits.
    /// </summary>
    private IEnumerator threatSpawnWave(int currentwave)
    {
        if (Wave[currentwave].BonusWeapon + Wave[currentwave].BonusUpgrade > 0)
        {
            int deltaySpawnBonus = 0;
            // Each item raises the spawn height by 0.7 so items don't overlap. With 2 upgrades and
            // 3 weapons: upgrades at +0.7 and +1.4, then three different weapons at +2.1, +2.8 and
            // +3.5 above rangey.
            while (true)
            {
                deltaySpawnBonus++;
                if (Wave[currentwave].BonusUpgrade > 0)
                {
                    SimplePool.Spawn(ItemPrefabs[6], new Vector3(Random.Range(-rangex, rangex), rangey + 0.7f * deltaySpawnBonus), Quaternion.identity);
                    // Writes to the stored WaveData, so a wave's bonuses spawn once for the life
                    // of this manager.
                    Wave[currentwave].BonusUpgrade--;
                    continue;
                }
                if (Wave[currentwave].BonusWeapon > 0)
                {
                    // Weapons are drawn without repeats from entries 0 to 5.
                    List<int> temp_list = new List<int>();
                    for (int j = 0; j < 6; j++)
                    {
                        temp_list.Add(j);
                    }
                    for (int i = 0; i < Wave[currentwave].BonusWeapon; i++)
                    {
                        int temp_index = Random.Range(0, temp_list.Count);
                        SimplePool.Spawn(ItemPrefabs[temp_list[temp_index]], new Vector3(Random.Range(-rangex, rangex), rangey + 0.7f * deltaySpawnBonus), Quaternion.identity);
                        temp_list.RemoveAt(temp_index);
                        deltaySpawnBonus++;
                    }
                    Wave[currentwave].BonusWeapon = 0;
                }
                if (Wave[currentwave].BonusUpgrade == 0 && Wave[currentwave].BonusWeapon == 0)
                {
                    break;
                }
            }
            yield return new WaitForSeconds(5f);
        }
        for (int k = 0; k < Wave[currentwave].ListOrbit.Count; k++)
        {
            // Paths with loops of -1 or autoDestroy set are left out of the flying counts; their
            // entries still count toward kills.
            if (Wave[currentwave].ListOrbit[k].orbitclass.MainOrbit.loops != -1 && !Wave[currentwave].ListOrbit[k].orbitclass.autoDestroy)
            {
                totalenemyflying += Wave[currentwave].ListOrbit[k].ChickenType.Count;
                if (Wave[currentwave].ListOrbit[k].miniwave == 1)
                {
                    enemyflyminiwave1 += Wave[currentwave].ListOrbit[k].ChickenType.Count;
                }
                else if (Wave[currentwave].ListOrbit[k].miniwave == 2)
                {
                    enemyflyminiwave2 += Wave[currentwave].ListOrbit[k].ChickenType.Count;
                }
                else if (Wave[currentwave].ListOrbit[k].miniwave == 3)
                {
                    enemyflyminiwave3 += Wave[currentwave].ListOrbit[k].ChickenType.Count;
                }
            }
            if (Wave[currentwave].ListOrbit[k].miniwave == 1)
            {
                EnemyMiniWave1 += Wave[currentwave].ListOrbit[k].ChickenType.Count;
            }
            else if (Wave[currentwave].ListOrbit[k].miniwave == 2)
            {
                EnemyMiniWave2 += Wave[currentwave].ListOrbit[k].ChickenType.Count;
            }
            else if (Wave[currentwave].ListOrbit[k].miniwave == 3)
            {
                EnemyMiniWave3 += Wave[currentwave].ListOrbit[k].ChickenType.Count;
            }
            totalenemyonrwave += Wave[currentwave].ListOrbit[k].ChickenType.Count;
            // Later sub-waves start from SpawnMiniWave when the previous count reaches zero; a
            // miniwave value outside 1 to 3 is counted nowhere and never spawned.
            if (Wave[currentwave].ListOrbit[k].miniwave == 1)
            {
                StartCoroutine(SpawnChicken(Wave[currentwave].ListOrbit[k]));
            }
        }
        totalItemSpawn = Wave[currentwave].totalItem;
        totalSuperSpawn = Wave[currentwave].Superweapon;
    }

    /// <summary>
    /// Clears leftovers, stops running coroutines and starts each orbit tagged with the now-current
    /// sub-wave; CheckTotalChicken raises currentMiniWave before calling it.
    /// </summary>
    private void SpawnMiniWave()
    {
        CollectShield();
        CollectBlackHole();
        CollecLine();
        StopAllCoroutines();
        for (int i = 0; i < Wave[CurrentWave].ListOrbit.Count; i++)
        {
            if (Wave[CurrentWave].ListOrbit[i].miniwave == currentMiniWave)
            {
                StartCoroutine(SpawnChicken(Wave[CurrentWave].ListOrbit[i]));
            }
        }
    }

    /// <summary>
    /// After timeStart, spawns each listed prefab at (0, 8, 0), timeDelay apart, and hands it this
    /// manager; a prefab without MediumEnemyManager must carry TwinBunkerController.
    /// </summary>
    private IEnumerator SpawnSpecialEnemy(OrbitData _orbit)
    {
        yield return new WaitForSeconds(_orbit.timeStart);
        int i = 0;
        while (i < _orbit.ChickenType.Count)
        {
            GameObject temp_obj = SimplePool.Spawn(BunkerPrefabs[_orbit.ChickenType[i]], Vector3.up * 8f, Quaternion.identity);
            if (temp_obj.GetComponent<MediumEnemyManager>() != null)
            {
                temp_obj.GetComponent<MediumEnemyManager>().m_levelManager = this;
            }
            else
            {
                temp_obj.GetComponent<TwinBunkerController>().m_levelManager = this;
            }
            yield return new WaitForSeconds(_orbit.timeDelay);
            i++;
        }
    }

    /// <summary>
    /// Waits 1 s, then either moves to the next wave after 1 s more, or on the last wave waits 1 s
    /// and shows a 3 s boss warning before enabling the boss, or shows the win when there is no
    /// boss.
    /// </summary>
    private IEnumerator threadCheckWave()
    {
        yield return new WaitForSeconds(1f);
        if (CurrentWave < totalwave - 1)
        {
            CurrentWave++;
            yield return new WaitForSeconds(1f);
            // SpawnEnemyWave stops all coroutines, this one included, which ends here in any case.
            SpawnEnemyWave(CurrentWave);
            yield break;
        }
        yield return new WaitForSeconds(1f);
        if (prefab_boss != null)
        {
            _leveldata.warningBoss.SetActive(true);
            SoundManager.Play(Tags.audio_warning_boss);
            yield return new WaitForSeconds(3f);
            _leveldata.warningBoss.SetActive(false);
            prefab_boss.SetActive(true);
        }
        else
        {
            _player.ShowWin();
        }
    }

    /// <summary>
    /// Takes one enemy off the wave and the active sub-wave. When the active sub-wave reaches zero,
    /// the next one starts if it has enemies; otherwise the wave ends through threadCheckWave. With
    /// counts 3, 0 and 4 the wave ends after sub-wave 1, since sub-wave 3 is reached only through
    /// sub-wave 2.
    /// </summary>
    public void CheckTotalChicken()
    {
        totalenemyonrwave--;
        if (currentMiniWave == 1)
        {
            EnemyMiniWave1--;
            if (EnemyMiniWave1 == 0)
            {
                if (EnemyMiniWave2 > 0)
                {
                    currentMiniWave++;
                    SpawnMiniWave();
                }
                else
                {
                    StartCoroutine(threadCheckWave());
                }
            }
        }
        else if (currentMiniWave == 2)
        {
            EnemyMiniWave2--;
            if (EnemyMiniWave2 == 0)
            {
                if (EnemyMiniWave3 > 0)
                {
                    currentMiniWave++;
                    SpawnMiniWave();
                }
                else
                {
                    StartCoroutine(threadCheckWave());
                }
            }
        }
        else
        {
            // Outside sub-waves 1 to 3 only the wave total changes.
            if (currentMiniWave != 3)
            {
                return;
            }
            EnemyMiniWave3--;
            if (EnemyMiniWave3 == 0)
            {
                StartCoroutine(threadCheckWave());
            }
        }
    }

    /// <summary>
    /// Spawns one orbit's entries along its path. The first loop runs before the first yield, so
    /// the counters are corrected as soon as StartCoroutine returns: black holes (16) come off both
    /// the kill and flying counts, medium types off the flying count, and types 13 to 15 off the
    /// kill count. For [16, 3, 3] in sub-wave 1, both counts drop by one.
    /// </summary>
    private IEnumerator SpawnChicken(OrbitData _orbit)
    {
        BlackHoleControl _blackholeClass = null;
        for (int i = 0; i < _orbit.ChickenType.Count; i++)
        {
            if (_orbit.ChickenType[i] == 16)
            {
                // Uses currentMiniWave, not the orbit's own value; they match because orbits are
                // started only for the active sub-wave.
                if (currentMiniWave == 1)
                {
                    EnemyMiniWave1--;
                    enemyflyminiwave1 -= 1;
                }
                else if (currentMiniWave == 2)
                {
                    EnemyMiniWave2--;
                    enemyflyminiwave2 -= 1;
                }
                else if (currentMiniWave == 3)
                {
                    EnemyMiniWave3--;
                    enemyflyminiwave3 -= 1;
                }
            }
            else if ((_orbit.ChickenType[i] >= 18 && _orbit.ChickenType[i] <= 22) || (_orbit.ChickenType[i] >= 24 && _orbit.ChickenType[i] <= 26))
            {
                if (currentMiniWave == 1)
                {
                    enemyflyminiwave1 -= 1;
                }
                else if (currentMiniWave == 2)
                {
                    enemyflyminiwave2 -= 1;
                }
                else if (currentMiniWave == 3)
                {
                    enemyflyminiwave3 -= 1;
                }
            }
            else
            {
                if (_orbit.ChickenType[i] >= 13 && _orbit.ChickenType[i] <= 15)
                {
                    if (currentMiniWave == 1)
                    {
                        EnemyMiniWave1--;
                    }
                    else if (currentMiniWave == 2)
                    {
                        EnemyMiniWave2--;
                    }
                    else if (currentMiniWave == 3)
                    {
                        EnemyMiniWave3--;
                    }
                }
            }
        }
        yield return new WaitForSeconds(_orbit.timeStart);
        int j = 0;
        while (j < _orbit.ChickenType.Count)
        {
            GameObject enemy_temp;
            // When the orbit opens with a black hole, the entries after it are instantiated new
            // instead of taken from the pool.
            if (_orbit.ChickenType[0] == 16 && j != 0)
            {
                enemy_temp = Object.Instantiate(ChickenPrefabs[_orbit.ChickenType[j]], _orbit.orbitclass.MainOrbit.wps[0], Quaternion.identity);
            }
            else
            {
                enemy_temp = SimplePool.Spawn(ChickenPrefabs[_orbit.ChickenType[j]], _orbit.orbitclass.MainOrbit.wps[0], Quaternion.identity);
            }
            if (_orbit.ChickenType[j] == 16)
            {
                // From here on, each later normal entry of this orbit goes into this hole.
                _blackholeClass = enemy_temp.GetComponent<BlackHoleControl>();
                _blackholeClass.enemyinhole.Clear();
                _blackholeClass._Orbit = _orbit.orbitclass;
                allBlackHole.Add(enemy_temp);
                _blackholeClass.blackholeobject = allBlackHole;
                _blackholeClass.timedelayEnemy = _orbit.timeDelay;
                _blackholeClass.timedelaySpawn = _orbit.timeStart;
                _blackholeClass.StartMoving();
            }
            else if ((_orbit.ChickenType[j] >= 18 && _orbit.ChickenType[j] <= 22) || (_orbit.ChickenType[j] >= 24 && _orbit.ChickenType[j] <= 26))
            {
                // Medium enemies are left out of the flying count and never report a stop. This
                // branch has no timeDelay wait, so consecutive medium enemies appear in the same frame.
                MediumEnemyManager _mediumClass = enemy_temp.GetComponent<MediumEnemyManager>();
                _mediumClass.m_levelManager = this;
                _mediumClass.m_orbit = _orbit.orbitclass;
                _mediumClass.indexSpawn = j;
                _mediumClass.StartMoving();
                _orbit.enemyInOrbit.Add(enemy_temp);
                if (_orbit.ChickenType[j] != 17 && _orbit.listEnemyLink[j]._Orbit >= 0)
                {
                    StartCoroutine(SpawnLineConnectEnemy(0f, enemy_temp, _orbit.listEnemyLink[j]._Orbit, _orbit.listEnemyLink[j].indexInOrbit, _orbit.listEnemyLink[j].delayConnect));
                }
            }
            else
            {
                Enemy _enemyclass = enemy_temp.GetComponent<Enemy>();
                _enemyclass.isChildBoss = false;
                _enemyclass._levelmanager = this;
                _enemyclass._Orbit = _orbit.orbitclass;
                _enemyclass.indexSpawn = j;
                if (_orbit.ChickenType[j] == 17)
                {
                    _enemyclass.listEnemyChild = _orbit.ListChild[j].enemyChild;
                }
                // Stat tier by level; for levels 1 and 2 this gives 0 or 1. A level below 1
                // matches no branch and the enemy keeps its current QType.
                if (SelectedLevel == 1 || SelectedLevel == 2)
                {
                    _enemyclass.QType = Random.Range(0, 2);
                }
                else if (SelectedLevel == 3 || SelectedLevel == 4)
                {
                    _enemyclass.QType = Random.Range(1, 3);
                }
                else if (SelectedLevel >= 5 && SelectedLevel < 8)
                {
                    _enemyclass.QType = Random.Range(2, 4);
                }
                else if (SelectedLevel >= 8 && SelectedLevel < 11)
                {
                    _enemyclass.QType = Random.Range(3, 5);
                }
                else if (SelectedLevel == 11)
                {
                    _enemyclass.QType = 0;
                }
                else if (SelectedLevel > 11 && SelectedLevel < 25)
                {
                    _enemyclass.QType = 5;
                }
                else if (SelectedLevel >= 25)
                {
                    _enemyclass.QType = 6;
                }
                // Wave 0 also sets BaseHealth. Later waves grow by (1 +
                // IncreaseHealth)^CurrentWave, truncated: base 100 with growth 0.2 at wave 1 gives
                // 120.
                if (CurrentWave == 0)
                {
                    _enemyclass.Health = (_enemyclass.BaseHealth = (_enemyclass.startHealth = QType[_enemyclass.QType].BaseHealth));
                }
                else
                {
                    _enemyclass.Health = (_enemyclass.startHealth = (int)(QType[_enemyclass.QType].BaseHealth * Mathf.Pow(1f + QType[_enemyclass.QType].IncreaseHealth, CurrentWave)));
                }
                // Sets the tier's damage on the bullet object the enemy holds, and on its special
                // bullet and mini bullet when present.
                _enemyclass.BulletEnemy.GetComponent<BulletEnemy>().Damage = QType[_enemyclass.QType].BulletDamage;
                if (enemy_temp.GetComponent<EnemySpawnBullet>() != null)
                {
                    enemy_temp.GetComponent<EnemySpawnBullet>().SingleBullet.GetComponent<BulletEnemySpecial>().Damage = QType[_enemyclass.QType].BulletDamage;
                    if (enemy_temp.GetComponent<EnemySpawnBullet>().SingleBullet.GetComponent<BulletEnemySpecial>().miniBullet != null)
                    {
                        enemy_temp.GetComponent<EnemySpawnBullet>().SingleBullet.GetComponent<BulletEnemySpecial>().miniBullet.GetComponent<BulletEnemySpecial>().Damage = QType[_enemyclass.QType].BulletDamage;
                    }
                }
                // Types 13 to 15 and 17 get 1.5 times that health, rounded, so 120 becomes 180.
                if (_orbit.ChickenType[j] >= 13 && _orbit.ChickenType[j] <= 15)
                {
                    _enemyclass.Health = (_enemyclass.startHealth = Mathf.RoundToInt(_enemyclass.Health * 1.5f));
                }
                if (_orbit.ChickenType[j] == 17)
                {
                    _enemyclass.Health = (_enemyclass.startHealth = Mathf.RoundToInt(_enemyclass.Health * 1.5f));
                }
                _orbit.enemyInOrbit.Add(enemy_temp);
                // After a black hole in this orbit, the enemy starts hidden inside it instead of
                // moving.
                if (_blackholeClass != null)
                {
                    enemy_temp.SetActive(false);
                    _blackholeClass.enemyinhole.Add(enemy_temp);
                }
                else
                {
                    _enemyclass.StartMoving();
                }
                // The link uses the same index j, since each enemy node added exactly one entry to
                // listEnemyLink.
                if (_orbit.ChickenType[j] != 17 && _orbit.listEnemyLink[j]._Orbit >= 0)
                {
                    StartCoroutine(SpawnLineConnectEnemy(0f, enemy_temp, _orbit.listEnemyLink[j]._Orbit, _orbit.listEnemyLink[j].indexInOrbit, _orbit.listEnemyLink[j].delayConnect));
                }
                // Only normal enemies wait timeDelay before the next entry spawns.
                yield return new WaitForSeconds(_orbit.timeDelay);
            }
            j++;
        }
        yield return null;
    }

    /// <summary>
    /// Polls once per frame until an enemy exists at indexInOrbit in orbit orbitPos of the current
    /// wave, swallowing index errors until then; then waits delaytime and spawns a line at the two
    /// enemies' midpoint with damage 5. Black holes are not added to enemyInOrbit, so they take no
    /// index.
    /// </summary>
    private IEnumerator SpawnLineConnectEnemy(float timeDelay, GameObject target1, int orbitPos, int indexInOrbit, float delaytime)
    {
        GameObject target2 = null;
        while (true)
        {
            try
            {
                target2 = Wave[CurrentWave].ListOrbit[orbitPos].enemyInOrbit[indexInOrbit];
            }
            catch
            {
            }
            if (target2 != null)
            {
                break;
            }
            yield return null;
        }
        yield return new WaitForSeconds(delaytime);
        GameObject _line = SimplePool.Spawn(LineConnectPrefabs, (target1.transform.position + target2.transform.position) / 2f, Quaternion.identity);
        _line.GetComponent<LineConnectEnemy>().targetEnemy1 = target1;
        _line.GetComponent<LineConnectEnemy>().targetEnemy2 = target2;
        _line.GetComponent<LineConnectEnemy>().Damage = 5f;
        _line.GetComponent<LineConnectEnemy>().StartConnectEnemy();
    }

    /// <summary>
    /// Turns on the wave's board trigger once the number of stopped flyers reaches the cumulative
    /// flying total for the sub-waves up to and including the current one; then every enemy that
    /// stopped at the end of its main path starts its second stage.
    /// </summary>
    public void ReportEnemyStopFly()
    {
        totalenemystopfly++;
        // With flying counts 4 and 3, sub-wave 1 fires at the 4th stop and sub-wave 2 at the 7th;
        // the test is equality, so it fires once per sub-wave.
        if ((totalenemystopfly == enemyflyminiwave1 && currentMiniWave == 1) || (totalenemystopfly == enemyflyminiwave1 + enemyflyminiwave2 && currentMiniWave == 2) || (totalenemystopfly == enemyflyminiwave1 + enemyflyminiwave2 + enemyflyminiwave3 && currentMiniWave == 3))
        {
            Debug.Log("active board trigger");
            if (ListWaveOrbit[CurrentWave].Boardtrigger != null)
            {
                ListWaveOrbit[CurrentWave].Boardtrigger.SetActive(true);
            }
            // Requires every object tagged chicken to carry an Enemy component.
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(Tags.chicken))
            {
                if (enemy.GetComponent<Enemy>().movedone) enemy.GetComponent<Enemy>().AdditionMoving1();
            }
        }
    }

    /// <summary>
    /// spriteWaves is indexed by zero-based wave and needs at least totalwave entries; the total
    /// shows the sprite at the last wave's index.
    /// </summary>
    private void SetTextWave(int cur_wave)
    {
        txtCurrentWave.sprite = spriteWaves[cur_wave];
        txtTotalWave.sprite = spriteWaves[totalwave - 1];
        WaveEffect.SetActive(true);
    }

    /// <summary>
    /// Despawns only shield enemies among the chicken-tagged objects; each of them must carry an
    /// Enemy component.
    /// </summary>
    private void CollectShield()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(Tags.chicken);
        for (int i = 0; i < enemies.Length; i++)
        {
            if (enemies[i].GetComponent<Enemy>().ShieldEnemy)
            {
                SimplePool.Despawn(enemies[i]);
            }
        }
    }

    /// <summary>
    /// Returns each black hole on screen to the pool before a new wave or sub-wave.
    /// </summary>
    private void CollectBlackHole()
    {
        GameObject[] blackHoles = GameObject.FindGameObjectsWithTag(Tags.blackhole);
        for (int i = 0; i < blackHoles.Length; i++)
        {
            SimplePool.Despawn(blackHoles[i]);
        }
    }

    /// <summary>
    /// Returns each link line on screen to the pool so no line outlives the enemies it joined.
    /// </summary>
    private void CollecLine()
    {
        GameObject[] lines = GameObject.FindGameObjectsWithTag(Tags.lineEnemy);
        for (int i = 0; i < lines.Length; i++)
        {
            SimplePool.Despawn(lines[i]);
        }
    }

    /// <summary>
    /// Hatches an egg's children at its position, adding each child but a black hole to the active
    /// sub-wave's kill count. A -1 slot is skipped. A black-hole child hides the children that come
    /// after it.
    /// </summary>
    public void SpawnEnemyEgg(Vector3 EggPos, int[] listchildegg)
    {
        BlackHoleControl _blackholeClass = null;
        for (int i = 0; i < listchildegg.Length; i++)
        {
            if (listchildegg[i] == -1)
            {
                continue;
            }
            // A black hole never reports a death, so only the other children count.
            if (listchildegg[i] != 16)
            {
                switch (currentMiniWave)
                {
                    case 1:
                        EnemyMiniWave1++;
                        break;
                    case 2:
                        EnemyMiniWave2++;
                        break;
                    case 3:
                        EnemyMiniWave3++;
                        break;
                }
            }
            GameObject enemy_temp = SimplePool.Spawn(ChickenPrefabs[listchildegg[i]], EggPos, Quaternion.identity);
            if (listchildegg[i] == 16)
            {
                _blackholeClass = enemy_temp.GetComponent<BlackHoleControl>();
                allBlackHole.Add(enemy_temp);
                _blackholeClass.blackholeobject = allBlackHole;
                _blackholeClass.StartMoving();
                continue;
            }
            // Unlike SpawnChicken, no orbit is set on the child.
            Enemy _enemyclass = enemy_temp.GetComponent<Enemy>();
            _enemyclass.isChildBoss = false;
            _enemyclass._levelmanager = this;
            // indexSpawn is the egg slot, from 0 to the array's length - 1.
            _enemyclass.indexSpawn = i;
            if (SelectedLevel == 1 || SelectedLevel == 2)
            {
                _enemyclass.QType = Random.Range(0, 2);
            }
            else if (SelectedLevel == 3 || SelectedLevel == 4)
            {
                _enemyclass.QType = Random.Range(1, 3);
            }
            else if (SelectedLevel >= 5 && SelectedLevel < 8)
            {
                _enemyclass.QType = Random.Range(2, 4);
            }
            else if (SelectedLevel >= 8 && SelectedLevel < 11)
            {
                _enemyclass.QType = Random.Range(3, 5);
            }
            else if (SelectedLevel == 11)
            {
                _enemyclass.QType = 0;
            }
            else if (SelectedLevel > 11 && SelectedLevel < 25)
            {
                _enemyclass.QType = 5;
            }
            else if (SelectedLevel >= 25)
            {
                _enemyclass.QType = 6;
            }
            // Same tier and health rule as in SpawnChicken, without the 1.5 multiplier.
            if (CurrentWave == 0)
            {
                _enemyclass.Health = _enemyclass.BaseHealth = (_enemyclass.startHealth = QType[_enemyclass.QType].BaseHealth);
            }
            else
            {
                _enemyclass.Health = (_enemyclass.startHealth = (int)(QType[_enemyclass.QType].BaseHealth * Mathf.Pow(1f + QType[_enemyclass.QType].IncreaseHealth, CurrentWave)));
            }
            _enemyclass.BulletEnemy.GetComponent<BulletEnemy>().Damage = QType[_enemyclass.QType].BulletDamage;
            if (enemy_temp.GetComponent<EnemySpawnBullet>() != null)
            {
                enemy_temp.GetComponent<EnemySpawnBullet>().SingleBullet.GetComponent<BulletEnemySpecial>().Damage = QType[_enemyclass.QType].BulletDamage;
                if (enemy_temp.GetComponent<EnemySpawnBullet>().SingleBullet.GetComponent<BulletEnemySpecial>().miniBullet != null)
                {
                    enemy_temp.GetComponent<EnemySpawnBullet>().SingleBullet.GetComponent<BulletEnemySpecial>().miniBullet.GetComponent<BulletEnemySpecial>().Damage = QType[_enemyclass.QType].BulletDamage;
                }
            }
            if (_blackholeClass != null)
            {
                _blackholeClass.enemyinhole.Add(enemy_temp);
                enemy_temp.SetActive(false);
            }
            else
            {
                // Children not in a hole call FlyRandom instead of StartMoving.
                _enemyclass.FlyRandom();
            }
        }
    }
}
