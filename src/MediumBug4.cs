/*
 * Drives a medium enemy through a repeating fly, aim and fire cycle using DOTween.
 * StartMovingMedium follows the orbit's main path, and FlyRandom then builds a random path clamped
 * to the screen. RotateDefault turns the body to face down and starts the fire coroutine. That
 * coroutine shows the aiming lines for one second and the beam for one more, hides them, and calls
 * FlyRandom again, so the cycle runs until the object is disabled. The animator switches between
 * move at double speed and idle at normal speed along the way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MediumBug4 : MonoBehaviour {
	private Transform m_transform;
    private Vector2 RangeCamera;
    public GameObject m_Part;
    public GameObject OrientLines;
    public GameObject LasersBeam;
    public Animator m_animator;
    private int HashIdle;
    private int HashMove;
	void Awake () {
        m_transform = transform;
        RangeCamera.y = Camera.main.orthographicSize;
        RangeCamera.x = RangeCamera.y * Camera.main.aspect;
        HashIdle = Animator.StringToHash("mBug4Idle");
		HashMove = Animator.StringToHash("mBug4Move");
    }

    private void OnEnable () {
        DisableLaser ();
    }
    public void StartMovingMedium (int indexSpawn, OrBit m_orbit) {

        var wps = m_orbit.MainOrbit.wps;
        var waypoints = new List<Vector3> ();
        for (int i = 0; i < wps.Count; i++) {
            waypoints.Add (new Vector3 (wps[i].x, wps[i].y, 0));
        }
        // Drops the last indexSpawn waypoints so the path ends earlier; for example, 10 waypoints
        // with indexSpawn 3 keep the first 7. indexSpawn must not exceed the waypoint count, or
        // RemoveRange throws.
        waypoints.RemoveRange (waypoints.Count - indexSpawn, indexSpawn);
        var themWaypoints = waypoints.ToArray ();

        m_transform.DOPath (themWaypoints, m_orbit.MainOrbit.duration, m_orbit.MainOrbit.pathType, m_orbit.MainOrbit.pathMode, m_orbit.MainOrbit.pathResolution, null)
            .SetOptions (m_orbit.MainOrbit.isClosedPath)
            .SetDelay (m_orbit.MainOrbit.delay)
            .SetLookAt (0, Vector3.left, null)
            .SetLoops (m_orbit.MainOrbit.loops, m_orbit.MainOrbit.loopType)
            .SetEase (m_orbit.MainOrbit.easeCurve)
            .OnComplete (FlyRandom);
        m_animator.speed = 2;
        m_animator.Play (HashMove, 0, 0);
    }

    private void FlyRandom () {
        float lengh = 0;
        // Integer Random.Range excludes its upper bound, so the path has 6 or 7 points, and the
        // first is the current position.
        Vector3[] themWaypoints = new Vector3[Random.Range (6, 8)];
        themWaypoints[0] = m_transform.position;
        int index = 0;
        for (int i = 1; i < themWaypoints.Length; i++) {
            // Each step moves 1.0 to 1.9 units on both axes in one of four diagonal directions. It
            // is then clamped to half a unit inside the side edges, and vertically between 5 units
            // above the bottom and a quarter of the half-height below the top.
            index = Random.Range (0, 4);
            if (index == 0) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (Random.Range (10, 20) / 10f, Random.Range (10, 20) / 10f, 0);
            } else if (index == 1) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (-Random.Range (10, 20) / 10f, Random.Range (10, 20) / 10f, 0);
            } else if (index == 2) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (Random.Range (10, 20) / 10f, -Random.Range (10, 20) / 10f, 0);
            } else if (index == 3) {
                themWaypoints[i] = themWaypoints[i - 1] + new Vector3 (-Random.Range (10, 20) / 10f, -Random.Range (10, 20) / 10f, 0);
            }
            themWaypoints[i] = new Vector3 (Mathf.Clamp (themWaypoints[i].x, -RangeCamera.x + 0.5f, RangeCamera.x - 0.5f), Mathf.Clamp (themWaypoints[i].y, -RangeCamera.y + 5, RangeCamera.y - RangeCamera.y / 4), 0);
        }
        for (int i = 0; i < themWaypoints.Length - 1; i++) {
            lengh += Vector2.Distance (themWaypoints[i], themWaypoints[i + 1]);
        }
        // Duration is path length divided by 4, which gives about 4 units per second; for example,
        // a 12-unit path takes 3 seconds.
        m_transform.DOPath (themWaypoints, lengh / 4, PathType.CatmullRom)
            .SetEase (Ease.Linear)
            .SetLookAt (0f, Vector3.left, null)
            .OnComplete (RotateDefault);
        m_animator.speed = 2;
        m_animator.Play (HashMove, 0, 0);
    }

    private void RotateDefault () {
        m_animator.speed = 1;
       	m_animator.Play(HashIdle, 0, 0);
        // Drops any X and Y tilt left by SetLookAt and keeps only Z, before the 0.3 second turn to
        // -90 degrees.
        m_transform.rotation = Quaternion.Euler (0, 0, m_transform.eulerAngles.z);
        m_transform.DORotate (new Vector3 (0, 0, -90), .3f).OnComplete (Fire);
    }

    private void Fire () {
        StartCoroutine (threadFire ());
    }

    IEnumerator threadFire () {
        ActiveOrient ();
        yield return new WaitForSeconds (1f);
        ActiveLasersBeam ();
        yield return new WaitForSeconds (1f);
        DisableLaser ();
        FlyRandom ();
    }

    private void ActiveOrient () {
        m_Part.SetActive (true);
        OrientLines.SetActive (true);
    }

    private void ActiveLasersBeam () {
        SoundManager.instance.PlayEnemyImpactLaser ();
        LasersBeam.SetActive (true);
    }

    private void DisableLaser () {
        LasersBeam.SetActive (false);
        m_Part.SetActive (false);
        OrientLines.SetActive (false);
    }

}
