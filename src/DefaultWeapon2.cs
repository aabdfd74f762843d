/*
 * Fires the player's bullets on a timer while enabled, using the same loop as DefaultWeapon.
 * OnEnable starts threadShoot, which reads the shared Player flags each cycle and hands the
 * upgrade level to Shoot. Shoot plays a pooled sound and calls one pattern method at the transform
 * position moved one unit back along z. The two differ in layout: Update3 through Update9 stagger
 * bullets in y, so the centre ones start furthest ahead and the outer ones at the fire point,
 * forming an arrowhead, and from Update6 the widest pairs tilt to 18 degrees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DefaultWeapon2 : MonoBehaviour
{
    /// <summary>
    /// Sound object spawned through SimplePool at the world origin once per volley, before the
    /// bullets.
    /// </summary>
    public GameObject _audioShoot;
    /// <summary>
    /// Cached in Awake, which runs before OnEnable, so it is ready when the first volley fires.
    /// </summary>
    private Transform m_transform;
    /// <summary>
    /// Inspector-filled prefabs: Nomal through Update6 use index 0, Update7 uses index 1, Update8
    /// uses indices 1 and 2, and Update9 and Update10 use index 2. Firing a level whose index is
    /// missing throws.
    /// </summary>
    public List<GameObject> bulletprefab=new List<GameObject>();
    /// <summary>
    /// Seconds between normal volleys; threadShoot replaces the initial 0.15 before any wait uses
    /// it.
    /// </summary>
    private float interval = 0.15f;

    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable()
    {
        // The coroutine runs to its first yield inside this call, so one volley fires as soon as
        // the component is enabled.
        StartCoroutine(threadShoot());
    }

    void OnDisable()
    {
        // Stopping here matters because disabling only the component leaves its coroutines
        // running; each re-enable would otherwise start an extra loop firing in parallel.
        StopAllCoroutines();
    }

    IEnumerator threadShoot()
    {

        // Read once when the loop starts: a Speed of 4 gives 1 / 4 = 0.25 s between volleys, and
        // later Speed or ship changes apply only after the component is re-enabled.
        interval = 1f / ShipManager.CollectionShip[ShipManager.SelectedShip].Speed;
        // Built once and reused, since the interval cannot change while this loop runs.
        WaitForSeconds delay = new WaitForSeconds(interval);
        while (true)
        {
            // Re-evaluated after every wait, so a change of super power state shows up on the next
            // volley.
            if (!Player.bSupperPower)
            {
                Shoot(Player.StatusUpdate);
                yield return delay;
            }
            else
            {
                // Super power fires the pattern for the fixed value 9 every 0.05 s (20 volleys a
                // second), whatever the upgrade level.
                Shoot(9);
                yield return new WaitForSeconds(0.05f); 
            }
        }
    }

    void Shoot(int value)
    {
        SimplePool.Spawn(_audioShoot, Vector3.zero, Quaternion.identity);
        // Every pattern gets the position one unit back along z; an unmatched value spawns only
        // the sound.
        switch (value)
        {
            case (int)ShootState.Nomal:
                Nomal(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update1:
                Update1(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update2:
                Update2(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update3:
                Update3(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update4:
                Update4(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update5:
                Update5(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update6:
                Update6(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update7:
                Update7( m_transform.position+Vector3.back );
                break;
            case (int)ShootState.Update8:
                Update8(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update9:
                Update9(m_transform.position+Vector3.back);
                break;
            case (int)ShootState.Update10:
                Update10(m_transform.position+Vector3.back);
                break;
        }
    }


    /// <summary>
    /// One straight bullet at the fire point.
    /// </summary>
    public void Nomal(Vector3 playerpostion)
    { 
        SimplePool.Spawn(bulletprefab[0],playerpostion,Quaternion.Euler(0,0,0));
    }
    /// <summary>
    /// Two parallel bullets at x ±0.15 with no rotation.
    /// </summary>
    public void Update1(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.15f,0,0),Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.15f,0,0),Quaternion.Euler(0,0,0));
    }
    /// <summary>
    /// Three-way fan: a centre bullet plus a pair at x ±0.1 tilted ±3 degrees, the left bullet
    /// angled positive so the pair spreads outward.
    /// </summary>
    public void Update2(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.Euler(0,0.2f,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
    }
    /// <summary>
    /// Four bullets: the inner pair at ±0.05 starts 0.2 ahead in y at ±1 degree, and the outer pair
    /// at ±0.15 sits on the fire point at ±3 degrees.
    /// </summary>
    public void Update3(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.05f,0.2f,0),Quaternion.Euler(0,0,1));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.05f,0.2f,0),Quaternion.Euler(0,0,-1));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.15f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.15f,0,0),Quaternion.Euler(0,0,-3));
    }
    /// <summary>
    /// Five-way arrowhead: centre 0.4 ahead, the ±0.1 pair 0.2 ahead at ±3 degrees, and the ±0.2
    /// pair on the fire point at ±6; each step outward drops 0.2 in y.
    /// </summary>
    public void Update4(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+Vector3.up*0.4f, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.1f,0.2f,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.1f,0.2f,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.2f,0,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.2f,0,0),Quaternion.Euler(0,0,-6));
    }
    /// <summary>
    /// Six bullets in three rows: ±0.05 at y 0.4 (±1.5 degrees), ±0.15 at y 0.2 (±4.5) and ±0.25 at
    /// y 0 (±7.5).
    /// </summary>
    public void Update5(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.05f,0.4f,0),Quaternion.Euler(0,0,1.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.05f,0.4f,0),Quaternion.Euler(0,0,-1.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.15f,0.2f,0),Quaternion.Euler(0,0,4.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.15f,0.2f,0),Quaternion.Euler(0,0,-4.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.25f,0,0),Quaternion.Euler(0,0,7.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.25f,0,0),Quaternion.Euler(0,0,-7.5f));
    }
    /// <summary>
    /// Seven-way arrowhead: centre 0.6 ahead, then pairs at y 0.4, 0.2 and 0. The outermost pair
    /// tilts ±18 degrees rather than continuing the 3-degree steps.
    /// </summary>
    public void Update6(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+Vector3.up*0.6f, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.1f,0.4f,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.1f,0.4f,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.2f,0.2f,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.2f,0.2f,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,18));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-18));
    }
    /// <summary>
    /// Update6 layout, using the second prefab.
    /// </summary>
    public void Update7(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[1],playerpostion+Vector3.up*0.6f, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.1f,0.4f,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.1f,0.4f,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.2f,0.2f,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.2f,0.2f,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,18));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-18));
    }
    /// <summary>
    /// Update6 layout with mixed prefabs: the centre and the ±0.2 pair use the third, and the ±0.1
    /// and ±0.3 pairs use the second.
    /// </summary>
    public void Update8(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2],playerpostion+Vector3.up*0.6f, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.1f,0.4f,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.1f,0.4f,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.2f,0.2f,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.2f,0.2f,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,18));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-18));
    }
    /// <summary>
    /// Update6 layout from the third prefab plus a ninth and tenth bullet at x ±0.6 on the fire
    /// point. They share the ±18 degree angle of the ±0.3 pair, so the two outer pairs fly
    /// parallel, 0.3 apart.
    /// </summary>
    public void Update9(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2],playerpostion+Vector3.up*0.6f, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.1f,0.4f,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.1f,0.4f,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.2f,0.2f,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.2f,0.2f,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,18));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-18));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.6f,0,0),Quaternion.Euler(0,0,18));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.6f,0,0),Quaternion.Euler(0,0,-18));
    }
    /// <summary>
    /// Flat seven-way fan with no y stagger and outer angles of ±9 degrees, the same volley as
    /// DefaultWeapon's Update10, so it fires fewer bullets than this class's Update9.
    /// </summary>
    public void Update10(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.2f,0,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.2f,0,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,9));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-9));
    }

}
