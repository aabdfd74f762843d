/*
 * Loops an object along offsets from its starting local position, which Awake records. Each enable
 * snaps the object back there and tweens it linearly through defaultPos plus each orbitLoop offset
 * in timeMove seconds. The tween restarts on completion until disable kills it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class MovingLoop : MonoBehaviour {
	public float timeMove;
    public List<Vector3> orbitLoop;
    
    private Vector3[] wayPoint;
    private Vector3 defaultPos;
    private void Awake () {
        defaultPos = transform.localPosition;
    }
    private void Start () {
    }

    private void OnEnable () {
        startMovingLoop ();
    }

    private void startMovingLoop () {
        transform.localPosition = defaultPos;
        wayPoint = new Vector3[orbitLoop.Count];
        for (int i = 0; i < orbitLoop.Count; i++) {
            wayPoint[i] = defaultPos + orbitLoop[i];
        }
        transform.DOLocalPath (wayPoint, timeMove,
                PathType.Linear, PathMode.Full3D, 10)
            .SetEase (Ease.Linear)
            .OnComplete (startMovingLoop);
    }
    private void OnDisable () {
        transform.DOKill (false);
    }
}
