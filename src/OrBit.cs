/*
 * Prepares DOTweenPath waypoints once, at Start. The main path's points are scaled by this
 * object's local scale and shifted by its local position. Each non-null extra path's points are
 * scaled by that path's own local scale, with no shift. Z is set to 0.
 */
using DG.Tweening;
using UnityEngine;

public class OrBit : MonoBehaviour
{
    public DOTweenPath MainOrbit;
    public bool FlyRandom, autoDestroy, FlyRandomDown, FlyRandomType2;
    public DOTweenPath[] AdditionOrBit = new DOTweenPath[5];
    public bool[] LocalOrbit = new bool[5];
    public bool rotateAroundPoint = false, effectRotate = false;
    public float speedRotate = 0.0f;
    public Transform centerPoint, rotatePoint;

    void Start()
    {
        for (int i = 0; i < MainOrbit.wps.Count; i++)
        {
            // For example, waypoint (1, 2) with scale (2, 2) and local position (0, 3) becomes (2,
            // 7).
            MainOrbit.wps[i] = new Vector3(MainOrbit.wps[i].x * transform.localScale.x, MainOrbit.wps[i].y * transform.localScale.y, 0) + transform.localPosition;
        }
        for (int i = 0; i < AdditionOrBit.Length; i++)
        {
            if (AdditionOrBit[i] != null)
            {
                for (int j = 0; j < AdditionOrBit[i].wps.Count; j++)
                {
                    AdditionOrBit[i].wps[j] = new Vector3(AdditionOrBit[i].wps[j].x * AdditionOrBit[i].transform.localScale.x, AdditionOrBit[i].wps[j].y * AdditionOrBit[i].transform.localScale.y, 0);

                }
            }
        }

    }
}
