/*
 * Runs a loading screen that starts an asynchronous load of the scene named in
 * ManagerGame.SCENE_NAME and shows its progress. The first instance in the process sets that name
 * to "Home". Start resets time settings, starts the load and hands tagged chickens, coins and
 * bullets back to SimplePool. Each frame, Update scales the bar to the load progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestCrash : MonoBehaviour
{

    /// <summary>
    /// Being static, the flag keeps its value across scene loads, so only the first TestCrash to
    /// wake overrides SCENE_NAME; later ones load whatever SCENE_NAME already holds.
    /// </summary>
    public static bool firstScene = true;

    AsyncOperation _asyn;
    [SerializeField]
    Transform _loadingBar;

    [SerializeField]
    Transform _endBar;
    [SerializeField]
    Transform _bugLoading;
    private void Awake()
    {
        if (firstScene)
        {
            ManagerGame.SCENE_NAME = "Home";
            
            firstScene = false;
        }
    }
    void Start()
    {
        // Restores normal game speed and a 0.02 s physics step, which is 50 fixed updates per
        // second, whatever earlier code left them at.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        // StartCoroutine runs LoadingHome up to its first yield at once, so _asyn is assigned
        // before the first Update reads its progress.
        StartCoroutine(LoadingHome());
        CollectGameobject();
    }

    void Update()
    {
        // The bar's x scale follows progress directly, so a progress of 0.5 draws the bar at half
        // its full width.
        _loadingBar.localScale = new Vector3(_asyn.progress, 1, 1);
        _bugLoading.position = _endBar.position;
    }
    System.Collections.IEnumerator LoadingHome()
    {
        _asyn = SceneManager.LoadSceneAsync(ManagerGame.SCENE_NAME);
        yield return null;
    }

    // collect all gameobject existing
    void CollectGameobject()
    {
        // FindGameObjectsWithTag returns only active objects, so only objects still active in the
        // scene are despawned, one tag group after another.
        GameObject[] _tempList;

        // chicken
        _tempList = GameObject.FindGameObjectsWithTag(Tags.chicken);
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }
        //gold
        _tempList = GameObject.FindGameObjectsWithTag(Tags.coin);
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }
        // bullet player
        _tempList = GameObject.FindGameObjectsWithTag(Tags.bullet_player);
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }
        _tempList = GameObject.FindGameObjectsWithTag(Tags.bullet_ice_player);
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }
        _tempList = GameObject.FindGameObjectsWithTag(Tags.bullet_sin_player);
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }
        _tempList = GameObject.FindGameObjectsWithTag(Tags.laser_player);
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }
        // bullet enemy
        _tempList = GameObject.FindGameObjectsWithTag(Tags.bulletenemy);
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }
        // explore bullet
        _tempList = GameObject.FindGameObjectsWithTag("explorebullet");
        for (int i = 0; i < _tempList.Length; i++)
        {
            SimplePool.Despawn(_tempList[i]);
        }

    }
}
