using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A black hole (enemy type 16): moves along its orbit's main path, if it has one, and lets out
/// the enemies hidden in enemyinhole, one every timedelayEnemy seconds, including those added after
/// StartMoving. It is not in the kill count, so it never reports one.
/// </summary>
public class BlackHoleControl : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> enemyinhole = new List<GameObject>();
    [HideInInspector]
    public OrBit _Orbit;
    [HideInInspector]
    public List<GameObject> blackholeobject;
    [HideInInspector]
    public float timedelayEnemy;
    [HideInInspector]
    public float timedelaySpawn;

    /// <summary>
    /// A pooled hole forgets its last life's orbit and enemies, since an egg's hole is given
    /// neither.
    /// </summary>
    void OnDisable()
    {
        transform.DOKill(false);
        _Orbit = null;
        enemyinhole.Clear();
    }

    public void StartMoving()
    {
        if (_Orbit != null)
        {
            DOTweenPath orbit = _Orbit.MainOrbit;
            transform.DOPath(orbit.wps.ToArray(), orbit.duration, orbit.pathType, orbit.pathMode, orbit.pathResolution, null).SetOptions(orbit.isClosedPath, AxisConstraint.None, AxisConstraint.None).SetDelay(orbit.delay).SetLoops(orbit.loops, orbit.loopType).SetEase(orbit.easeCurve);
        }
        StartCoroutine(threadReleaseEnemy());
    }

    IEnumerator threadReleaseEnemy()
    {
        while (true)
        {
            if (enemyinhole.Count == 0)
            {
                yield return null;
                continue;
            }
            GameObject enemy = enemyinhole[0];
            enemyinhole.RemoveAt(0);
            enemy.transform.position = transform.position;
            enemy.SetActive(true);
            enemy.GetComponent<Enemy>().SpawnFromBlackHole();
            yield return new WaitForSeconds(timedelayEnemy);
        }
    }
}
