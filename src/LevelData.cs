/*
 * Holds level setup in two forms: a scene component that keeps references for the wave display,
 * the boss, and the enemy, bunker, item and line prefab lists, and plain classes that describe a
 * wave as a list of orbits, each with timing values, enemy type numbers, child entries and links
 * between enemies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelData : MonoBehaviour
{
    /// <summary>
    /// Wave type quai
    /// </summary> 
    public QTypeData[] QType = new QTypeData[7];
    public Sprite[] spriteWaves;
    public Image txtCurrentWave;
    public Image txtTotalWave;
    public GameObject WaveEffect;

    public GameObject prefab_boss;
    public GameObject warningBoss;

    public List<GameObject> EnemyPrefabs = new List<GameObject>();


    public List<GameObject> BunkerPrefabs = new List<GameObject>();

    public List<GameObject> ItemPrefabs = new List<GameObject>();
    //Line effect
    public GameObject LineConnectPrefabs;
}

/// <summary>
/// ///WAVE DATA
/// </summary>
public class WaveData
{
    public List<OrbitData> ListOrbit = new List<OrbitData>();

    public int totalItem;
    public int BonusUpgrade;
    public int BonusWeapon;
    public int Superweapon;
}

public class OrbitData
{
    public int OrbitType;
    public float timeStart;
    public float timeDelay;
    public OrBit orbitclass;

    public int miniwave;
    public int blackhole;
    public List<int> ChickenType = new List<int>();
    public List<ChildEgg> ListChild = new List<ChildEgg>();
    public List<EnemyLinking> listEnemyLink = new List<EnemyLinking>();
    public List<GameObject> enemyInOrbit = new List<GameObject>();
}
public class ChildEgg
{
    /// <summary>
    /// Each child entry starts as four zeros, and its length stays four unless the array is
    /// replaced.
    /// </summary>
    public int[] enemyChild = new int[4] { 0, 0, 0, 0 };
}
public class EnemyLinking
{
    public int _Orbit;
    public int indexInOrbit;
    public float delayConnect;
}
/// <summary>
/// Only this class here is marked serializable, so Unity can show and save its fields in the
/// inspector, and the other data classes lack that.
/// </summary>
[System.Serializable]
public class WaveOrbit
{
    public GameObject Boardtrigger;
    public List<GameObject> orbit = new List<GameObject>();
}
