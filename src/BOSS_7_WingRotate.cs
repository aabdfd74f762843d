/*
 * Turns this object so that its downward side faces the player, by at most 1 degree per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BOSS_7_WingRotate : MonoBehaviour
{
    private bool bTarget;
    private Transform m_transform;
    private Transform transform_player;

    Vector3 angle2bullet = Vector3.zero;
    Vector3 _angle2bullet = Vector3.zero;

    void Awake()
    {

        m_transform = transform;
    }
    // Use this for initialization
    void Start()
    {
        transform_player = GameObject.FindGameObjectWithTag(Tags.player).transform;
        StartCoroutine(threadRotation());
    }

    private IEnumerator threadRotation()
    {
        bTarget = true;
        while (true)
        {
            Vector3 angle2point = m_transform.position - transform_player.position;
            angle2point.Normalize();
            // The vector points from the player to this object. With the player straight below it
            // is (0, 1): atan2 gives 90°, and minus 90 gives z = 0.
            _angle2bullet = new Vector3(0, 0, Mathf.Atan2(angle2point.y, angle2point.x) * 180 / Mathf.PI - 90);

            // The shorter way round, so an angle that wraps from 90 to -270 is not chased the long
            // way.
            float _z = Mathf.DeltaAngle(angle2bullet.z, _angle2bullet.z);

            // Capping the turn at 1° per frame makes its speed depend on frame rate: 60°/s at 60
            // fps.
            _z = Mathf.Clamp(_z, -1, 1);

            // angle2bullet starts at zero, not at the object's starting rotation, so the first
            // frame sets the rotation to within 1° of zero.
            _angle2bullet = angle2bullet + Vector3.forward * _z;
            angle2bullet = _angle2bullet;

            m_transform.rotation = Quaternion.Euler(angle2bullet);
            yield return null;
        }
    }
}
