/*
 * Drives a vertically scrolling map camera from single-finger touches. Start sizes the
 * orthographic view from the screen aspect, derives clamp limits from the StartMap and EndMap
 * colliders, places the camera at the current level and launches CheckTouchMap. That loop polls
 * the touch every frame: drags move the camera with x pinned to constantX, and release either
 * tweens back from overscroll or starts the Inertia coast. Drag and coast both call ParralaxMove,
 * which fades _map2 and shifts the parallax layers to match the camera height.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CameraMovement : MonoBehaviour {
    public BoxCollider2D StartMap, EndMap;
    private float camerahalfhieght, camerahalfwidth, posx, posy;
    private Vector2 lastdeltaspeed, deltaswipe;
    public static float minX, maxX, minY, maxY;
    private float startdistacetouch, maxorthographicSize;
    private bool moved;
    private Coroutine inertia;
    private float constantX, constanY, minY2;
    public MapManager _maplevel;

    // phase 2
    [SerializeField] private SpriteRenderer _map2;
    [SerializeField] private Transform cameraTranform, startPhase2, endPhase2;
    private float distanPhase2;

    public Transform[] Parralax = new Transform[5];
    public float[] deltraParralax = new float[5];
    // Use this for initialization
    void Start () {
        System.GC.Collect ();
        constantX = transform.position.x;
        constanY = StartMap.bounds.max.y;
        // This makes the half-width 2.4 world units; on a 9:16 screen, 2.4 / 0.5625 gives a
        // half-height of about 4.267.
        maxorthographicSize = 2.4f / Camera.main.aspect;
        Camera.main.orthographicSize = maxorthographicSize;
        camerahalfhieght = Camera.main.orthographicSize;
        camerahalfwidth = camerahalfhieght * Screen.width / Screen.height;
        minX = StartMap.bounds.min.x + camerahalfwidth;
        maxX = StartMap.bounds.max.x - camerahalfwidth;
        // With a size of 4.267, (4.2 - 4.267) / 3 is about -0.022, so maxY sits just below
        // StartMap's top.
        maxY = StartMap.bounds.max.y + ((4.2f - maxorthographicSize) / 3);
        // The EndMap top is reflected across maxY, then raised by one full view height.
        minY = maxY - (EndMap.bounds.max.y - maxY) + (2 * camerahalfhieght);
        // Dragging may overshoot minY by 2 units; the release handler then tweens the camera back
        // up to minY.
        minY2 = minY - 2;
        // The start height is the negated local y of the current level entry, kept inside the
        // normal limits.
        transform.position = new Vector3 (transform.position.x, Mathf.Clamp (-_maplevel.ListLevel[_maplevel.CurrentLevel].transform.localPosition.y, minY, maxY), 0);
        // Alpha climbs from 0 at startPhase2 to 1 halfway to endPhase2, because the distance is
        // divided by half the span.
        distanPhase2 = (endPhase2.position.y - startPhase2.position.y) / 2;
        if(cameraTranform.position.y > startPhase2.position.y)
        {
            _map2.color = new Color(_map2.color.r,_map2.color.g,_map2.color.b,(cameraTranform.position.y - startPhase2.position.y)/distanPhase2);
        }else{
            _map2.color = new Color(_map2.color.r,_map2.color.g,_map2.color.b,0);
        }
        StartCoroutine (CheckTouchMap ());
    }

    /// <summary>
    /// Kills any tween on this transform. It runs on every single-touch frame and when the
    /// spring-back tween completes, so touching cancels a running spring-back.
    /// </summary>
    void PunchDone () {
        this.transform.DOKill ();
    }

    /// <summary>
    /// Each frame removes 1/friction of the starting speed, so with friction 30 the velocity
    /// reaches zero after about 30 frames. The loop stops only when the x component changes sign,
    /// so a swipe with zero horizontal speed does not coast.
    /// </summary>
    private IEnumerator Inertia (Vector2 lastspeed, float friction) {
        bool vxpossitive = false;
        if (lastspeed.x > 0) {
            vxpossitive = true;
        }
        float lastvx = lastspeed.x;
        float lastvy = lastspeed.y;
        float lastdeltavx = lastvx / friction;
        float lastdeltavy = lastvy / friction;
        while ((vxpossitive && lastvx >= 0) || ((!vxpossitive) && lastvx < 0)) {
            lastvx -= lastdeltavx;
            lastvy -= lastdeltavy;
            // The stored speed is the negated touch delta, so negating y again moves the camera in
            // the drag's direction, at 0.2 instead of the drag's 0.23.
            transform.Translate (lastvx * Time.fixedDeltaTime * 0.2f, -lastvy * Time.fixedDeltaTime * 0.2f, 0f);
            posx = Mathf.Clamp (transform.position.x, minX, maxX);
            posy = Mathf.Clamp (transform.position.y, minY, maxY);
            // The coast clamps y to minY, not minY2, so it never enters the overscroll zone.
            transform.position = new Vector3 (constantX, posy, 0);
            ParralaxMove ();
            yield return null;
        }
        yield return null;
    }

    private void ParralaxMove () {
        if(cameraTranform.position.y > startPhase2.position.y)
        {
            _map2.color = new Color(_map2.color.r,_map2.color.g,_map2.color.b,(cameraTranform.position.y - startPhase2.position.y)/distanPhase2);
        }else{
            _map2.color = new Color(_map2.color.r,_map2.color.g,_map2.color.b,0);
        }
        // Offset from StartMap's top. With the camera 2 units above it and a factor of 0.5, that
        // layer moves to y = 1, with x fixed at 0.
        float actuallyY = transform.position.y - constanY;
        // Both arrays must hold at least five entries; null layers are skipped.
        for (int i = 0; i < 5; i++) {
            if(Parralax [i] != null)
            {
                Parralax [i].transform.position = new Vector3 (0, actuallyY * deltraParralax [i], 0);
            }
        }
    }

    IEnumerator CheckTouchMap () {
        while (true) {
            // Frames with zero or several touches are ignored entirely.
            if (Input.touchCount == 1) {
                PunchDone ();
                if (Input.GetTouch (0).phase == TouchPhase.Began) {
                    moved = false;
                    // A new drag ends the last one's coast.
                    if (inertia != null) {
                        StopCoroutine (inertia);
                    }
                }
                if (Input.GetTouch (0).phase == TouchPhase.Moved) {
                    moved = true;
                    Vector2 delta = Input.GetTouch (0).deltaPosition;
                    deltaswipe = Input.GetTouch (0).deltaPosition;
                    lastdeltaspeed.x = -delta.x;
                    lastdeltaspeed.y = -delta.y;
                    // Scaled by fixedDeltaTime rather than the frame time. The x change is
                    // discarded when the position is rebuilt.
                    transform.Translate (-delta.x * Time.fixedDeltaTime * 0.23f, delta.y * Time.fixedDeltaTime * 0.23f, 0f);
                    posx = Mathf.Clamp (transform.position.x, minX, maxX);
                    posy = Mathf.Clamp (transform.position.y, minY2, maxY);
                    transform.position = new Vector3 (constantX, posy, 0);
                    ParralaxMove ();
                }
                if (Input.GetTouch (0).phase == TouchPhase.Ended) {
                    // posy holds the last dragged or coasted height. A tap that never moved cannot
                    // start a coast.
                    if (posy < minY) {
                        transform.DOMoveY (minY, 0.3f).SetEase (Ease.OutQuad).OnComplete (PunchDone);
                    } else if (moved) {
                        inertia = StartCoroutine (Inertia (lastdeltaspeed, 30f));
                    }
                }
            }
            yield return null;
        }

    }
}
