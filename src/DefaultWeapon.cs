/*
 * Fires the player's bullets on a timer while the component is enabled. OnEnable starts the
 * threadShoot coroutine. Each cycle it reads the shared Player flags and calls Shoot, which plays
 * a pooled shot sound and picks one pattern method by upgrade level. Each pattern method takes
 * bullets from SimplePool at the transform position moved one unit back along z, placing them in
 * mirrored left/right pairs that tilt outward by matching z rotations. OnDisable stops the loop so
 * that enabling the component again does not stack a second loop.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class DefaultWeapon : MonoBehaviour
{
    /// <summary>
    /// Sound object spawned through SimplePool at the world origin once per volley, before any
    /// bullets.
    /// </summary>
    public GameObject _audioShoot;
    /// <summary>
    /// Bullet prefabs filled in the Inspector. Nomal through Update6 read index 0, Update7 reads
    /// index 1, Update8 reads indices 1 and 2, and Update9 and Update10 read index 2, so firing a
    /// level whose index is missing throws.
    /// </summary>
    public List<GameObject> bulletprefab=new List<GameObject>();
    /// <summary>
    /// Cached in Awake, which Unity runs before OnEnable, so it is set before the first volley.
    /// </summary>
    private Transform m_transform;
    /// <summary>
    /// Seconds between normal volleys; threadShoot overwrites the initial 0.15 before it is ever
    /// used.
    /// </summary>
    private float interval = 0.15f;

    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable()
    {
        // StartCoroutine runs the loop up to its first yield right away, so the first volley fires
        // during OnEnable itself.
        StartCoroutine(threadShoot());
    }

    void OnDisable()
    {
        // Disabling only this component does not stop its coroutines in Unity, so this call is
        // what halts firing; without it, each re-enable would add another loop and double the fire
        // rate.
        StopAllCoroutines();
    }

    IEnumerator threadShoot()
    {
        // Fire rate comes from the selected ship's Speed and is read only once per start: a Speed
        // of 5 gives 1 / 5 = 0.2 s between volleys. A change of ship or Speed takes effect only
        // after the component is disabled and enabled again.
        interval = 1f / ShipManager.CollectionShip[ShipManager.SelectedShip].Speed;
        // One wait object is built and reused for every normal volley, because the interval stays
        // fixed for the life of this loop.
        WaitForSeconds delay = new WaitForSeconds(interval);
        while (true)
        {
            // The flag is checked again after every wait, so entering or leaving super power
            // changes the volley from the next cycle on.
            if (!Player.bSupperPower)
            {
                Shoot(Player.StatusUpdate);
                yield return delay;
            }
            else
            {
                // Super power ignores the upgrade level and fires the pattern for value 9 every
                // 0.05 s, which is 20 volleys a second, allocating a new wait object each time.
                Shoot(9);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    void Shoot(int value)
    {
        SimplePool.Spawn(_audioShoot, Vector3.zero, Quaternion.identity);
        // Every case passes the position one unit back along z; a value that matches no ShootState
        // case plays the sound but spawns no bullets.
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
                Update7(m_transform.position+Vector3.back);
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
    /// One straight bullet from the fire point.
    /// </summary>
    public void Nomal(Vector3 playerpostion)
    { 
        SimplePool.Spawn(bulletprefab[0],playerpostion,Quaternion.Euler(0,0,0));
    }
    /// <summary>
    /// Two parallel bullets 0.15 either side of centre, with no rotation.
    /// </summary>
    public void Update1(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.15f,0,0),Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.15f,0,0),Quaternion.Euler(0,0,0));
    }
    /// <summary>
    /// Three-way fan: a straight centre bullet plus a pair at x ±0.1 tilted ±3 degrees. The left
    /// bullet takes the positive angle, so the pair spreads outward.
    /// </summary>
    public void Update2(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
    }
    /// <summary>
    /// Four bullets with no centre one: an inner pair at ±0.05 and ±1 degree, and an outer pair at
    /// ±0.15 and ±3 degrees.
    /// </summary>
    public void Update3(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.05f,0,0),Quaternion.Euler(0,0,1));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.05f,0,0),Quaternion.Euler(0,0,-1));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.15f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.15f,0,0),Quaternion.Euler(0,0,-3));
    }
    /// <summary>
    /// Five-way fan: Update2 plus a pair at ±0.2 and ±6 degrees, so each pair steps 0.1 outward and
    /// 3 degrees wider.
    /// </summary>
    public void Update4(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.2f,0,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.2f,0,0),Quaternion.Euler(0,0,-6));
    }
    /// <summary>
    /// Six bullets, an even count like Update3, stepping x by 0.1 (±0.05, ±0.15, ±0.25) and angle
    /// by 3 (±1.5, ±4.5, ±7.5).
    /// </summary>
    public void Update5(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.05f,0,0),Quaternion.Euler(0,0,1.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.05f,0,0),Quaternion.Euler(0,0,-1.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.15f,0,0),Quaternion.Euler(0,0,4.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.15f,0,0),Quaternion.Euler(0,0,-4.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.25f,0,0),Quaternion.Euler(0,0,7.5f));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.25f,0,0),Quaternion.Euler(0,0,-7.5f));
    }
    /// <summary>
    /// Seven-way fan: a centre bullet plus pairs at ±0.1/±3, ±0.2/±6 and ±0.3/±9 degrees.
    /// </summary>
    public void Update6(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.2f,0,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.2f,0,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,9));
        SimplePool.Spawn(bulletprefab[0],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-9));
    }
    /// <summary>
    /// Same seven-way layout as Update6, using the second prefab.
    /// </summary>
    public void Update7(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.2f,0,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.2f,0,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,9));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-9));
    }
    /// <summary>
    /// Same layout again; the centre and inner pair use the third prefab and the four outer bullets
    /// the second.
    /// </summary>
    public void Update8(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.2f,0,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.2f,0,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,9));
        SimplePool.Spawn(bulletprefab[1],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-9));
    }
    /// <summary>
    /// Same seven-way layout with every bullet from the third prefab.
    /// </summary>
    public void Update9(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.Euler(0,0,0));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.1f,0,0),Quaternion.Euler(0,0,3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.1f,0,0),Quaternion.Euler(0,0,-3));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.2f,0,0),Quaternion.Euler(0,0,6));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.2f,0,0),Quaternion.Euler(0,0,-6));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(-0.3f,0,0),Quaternion.Euler(0,0,9));
        SimplePool.Spawn(bulletprefab[2],playerpostion+new Vector3(0.3f,0,0),Quaternion.Euler(0,0,-9));
    }
    /// <summary>
    /// Identical to Update9, so levels 9 and 10 fire the same volley.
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
