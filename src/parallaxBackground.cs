/*
 * On enable, waits 0.1 seconds and then slides down to y = -12. It then jumps to y = 12 and loops
 * this object's DOTweenPath waypoints forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
public class parallaxBackground : MonoBehaviour {

    DOTweenPath _thisPath;
    // Use this for initialization
    void Start () {
        _thisPath = this.GetComponent<DOTweenPath>();
    }

    private void OnEnable()
    {
        StartCoroutine(delayPlayDotween());
    }

    void firstMove()
    {
        Vector3 newPosition = new Vector3(transform.position.x, -12f, 0);
        // The duration equals the distance, so the speed is 1 unit per second; from y = 3 it takes
        // 15 seconds.
        transform.DOMove(newPosition, Mathf.Abs(transform.position.y + 12f), false).SetEase(Ease.Linear)
            .OnComplete(mainMove);
    }

    IEnumerator delayPlayDotween()
    {
        yield return new WaitForSeconds(0.1f);
        firstMove();
    }

    void mainMove()
    {
        transform.position = new Vector3(transform.position.x, 12f, 0);
        // Each pass lasts the path's duration plus 2 seconds and loops forever, with linear
        // easing.
        transform.DOPath(_thisPath.wps.ToArray(), _thisPath.duration + 2f, PathType.Linear, PathMode.Full3D, 10)
            .SetLoops(-1).SetEase(Ease.Linear);
    }
}
