/*
 * Fires pooled plasma shots on a timer while enabled. OnEnable starts the threadShoot coroutine
 * and OnDisable stops it. Each pass calls Shoot with Player.StatusUpdate, or with the literal 10
 * under Player.bSupperPower. Shoot plays the shot sound and maps that integer through ShootState
 * to one spread pattern, and each pattern spawns one to three projectiles through SimplePool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponPlasma : MonoBehaviour
{
    /// <summary>
    /// Prefab used only by SuperPlasma, for all three of its shots.
    /// </summary>
    public GameObject PlasmaBallSuper;
    public GameObject _audioShoot;
    private Transform m_transform;
    /// <summary>
    /// Patterns read indices 0 to 2, so Update2, Update3 and Update5 to Update9 need at least three
    /// entries.
    /// </summary>
    public List<GameObject> PlasmaBallPrefab = new List<GameObject>();
    /// <summary>
    /// The starting value is overwritten in threadShoot before it is first read.
    /// </summary>
    float interval = 0.15f;
    void Awake()
    {
        m_transform = transform;
    }
    void OnEnable()
    {
        // Each enable starts a new loop, so the interval is recomputed from the selected ship
        // every time.
        StartCoroutine(threadShoot());
    }
    void OnDisable()
    {
        // Stopping coroutines is the only exit from the endless loop in threadShoot.
        StopAllCoroutines();
    }
    IEnumerator threadShoot()
    {
        // Faster ships fire sooner, plus 0.1 s added; for example, Speed 5 gives 1/5 + 0.1 = 0.3
        // s.
        interval = 1f / ShipManager.CollectionShip[ShipManager.SelectedShip].Speed + .1f;
        // Built once per enable, so a Speed change takes effect only after the next enable.
        WaitForSeconds delay = new WaitForSeconds(interval);
        while (true)
        {
            // The flag is read again on each pass, so a power change applies after the current
            // wait.
            if (!Player.bSupperPower)
            {
                Shoot(Player.StatusUpdate);
                yield return delay;
            }
            else
            {
                // The literal 10 selects a pattern only if some ShootState value equals 10.
                Shoot(10);
                // Super fire waits 0.1 s longer, for example 0.4 s when interval is 0.3.
                yield return new WaitForSeconds(interval + .1f);
            }
        }
    }
    void Shoot(int value)
    {
        // The sound spawns on every call, even when no case matches and nothing is fired.
        SimplePool.Spawn(_audioShoot, Vector3.zero, Quaternion.identity);
        // Every matched case fires from the cached position moved one unit toward negative z by
        // Vector3.back.
        switch (value)
        {
            case (int)ShootState.Nomal:
                Nomal(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update1:
                Update1(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update2:
                Update2(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update3:
                Update3(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update4:
                Update4(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update5:
                Update5(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update6:
                Update6(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update7:
                Update7(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update8:
                Update8(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update9:
                Update9(m_transform.position + Vector3.back);
                break;
            case (int)ShootState.Update10:
                SuperPlasma(m_transform.position + Vector3.back);
                break;
        }
    }
    public void Nomal(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion, Quaternion.Euler(0, 0, 0));
    }
    public void Update1(Vector3 playerpostion)
    {
        // Side shots sit 0.15 left and right and tilt 9 degrees about z: the left one
        // counterclockwise, the right one clockwise.
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    public void Update2(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    public void Update3(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[2], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[2], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    /// <summary>
    /// Update4 to Update9 add a straight center shot and differ only in the prefab index each shot
    /// uses.
    /// </summary>
    public void Update4(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion, Quaternion.Euler(0, 0, 0));
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    public void Update5(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion, Quaternion.Euler(0, 0, 0));
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    public void Update6(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[0], playerpostion, Quaternion.Euler(0, 0, 0));
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    public void Update7(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion, Quaternion.Euler(0, 0, 0));
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    public void Update8(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[1], playerpostion, Quaternion.Euler(0, 0, 0));
        SimplePool.Spawn(PlasmaBallPrefab[2], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[2], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    public void Update9(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallPrefab[2], playerpostion, Quaternion.Euler(0, 0, 0));
        SimplePool.Spawn(PlasmaBallPrefab[2], playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 9));
        SimplePool.Spawn(PlasmaBallPrefab[2], playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -9));
    }
    /// <summary>
    /// Same three-shot layout, but with PlasmaBallSuper and a wider 11 degree side tilt.
    /// </summary>
    public void SuperPlasma(Vector3 playerpostion)
    {
        SimplePool.Spawn(PlasmaBallSuper, playerpostion , Quaternion.Euler(0, 0, 0));
        SimplePool.Spawn(PlasmaBallSuper, playerpostion + new Vector3(-.15f, 0f, 0f), Quaternion.Euler(0, 0, 11));
        SimplePool.Spawn(PlasmaBallSuper, playerpostion + new Vector3(+.15f, 0f, 0f), Quaternion.Euler(0, 0, -11));
    }


}
