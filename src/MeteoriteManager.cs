/*
 * Spawns meteor prefabs from the pool forever, one every 0.5 to 1.4 s, at a random point within
 * the main camera's orthographic half-width and half-height measured from the world origin.
 */
using DG.Tweening;
using UnityEngine;

public class MeteoriteManager : MonoBehaviour
{
    public GameObject meteorPrefabs;
    private float Boundx, Boundy;

    private void Awake()
    {
        Boundy = Camera.main.orthographicSize;
        Boundx = Boundy * Camera.main.aspect;
        StartCoroutine(MeteorShower());
    }
    System.Collections.IEnumerator MeteorShower()
    {
        float delaytime = 0;
        while (true)
        {
            delaytime = Random.Range(5, 15) / 10f;
            yield return new WaitForSeconds(delaytime);
            SimplePool.Spawn(meteorPrefabs, new Vector3(Random.Range(-Boundx, Boundx), Random.Range(-Boundy, Boundy), 0), Quaternion.identity);
        }
    }
}
