/*
 * Holds the spawn patterns of one weapon, one method per upgrade stage. Each method spawns bullets
 * through SimplePool at the given player position, with sideways offsets on x and small tilts
 * about z. Later stages add bullets and swap prefab 0 for prefab 1 and then prefab 2, working from
 * the centre bullet outward. Armor and fireRate are stored here but not read by this code.
 */
using System.Collections.Generic;
using UnityEngine;

public class weapon1 : MonoBehaviour
{
    /// <summary>
    /// Ordered by tier. Nomal to Update2 need at least 1 entry, Update3 to Update6 need 2, and
    /// Update7 to Update9 need 3; a shorter list throws ArgumentOutOfRangeException.
    /// </summary>
    public List<GameObject> bulletprefab = new List<GameObject>();
    public int Armor;
    public float fireRate;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// A single untilted bullet of the first tier at the player position.
    /// </summary>
    public void Nomal(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0], playerpostion, Quaternion.Euler(0f, 0f, 0f));
    }

    /// <summary>
    /// Two parallel untilted bullets 0.3 apart. From a player at x = 1 they spawn at x = 0.85 and x
    /// = 1.15.
    /// </summary>
    public void Update1(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(-0.15f, 0, 0), Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(0.15f, 0, 0), Quaternion.Euler(0f, 0f, 0f));
    }

    /// <summary>
    /// Three bullets. The outer two are 0.2 to each side and tilted by mirrored angles: +3 degrees
    /// (counterclockwise) on the left and -3 on the right.
    /// </summary>
    public void Update2(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[0], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 3f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -3f));
    }
    /// <summary>
    /// Same layout as Update2, but the centre bullet uses the second-tier prefab.
    /// </summary>
    public void Update3(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[1], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 3f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -3f));
    }
    /// <summary>
    /// Five bullets in a fan: offsets of 0.2 and 0.4 with tilts of 2 and 4 degrees. From x = 1 they
    /// spawn at x = 0.6, 0.8, 1, 1.2 and 1.4.
    /// </summary>
    public void Update4(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[1], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 2f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -2f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.Euler(0f, 0f, 4f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.Euler(0f, 0f, -4f));
    }
    /// <summary>
    /// The centre and inner pair are second tier, and the outer pair stays first tier.
    /// </summary>
    public void Update5(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[1], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 2f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -2f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.Euler(0f, 0f, 4f));
        SimplePool.Spawn(bulletprefab[0], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.Euler(0f, 0f, -4f));
    }
    public void Update6(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[1], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 2f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -2f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.Euler(0f, 0f, 4f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.Euler(0f, 0f, -4f));
    }
    /// <summary>
    /// Update7 to Update9 repeat the steps of Update3, Update5 and Update6 one tier higher: the
    /// centre bullet, then the inner three, then all five use prefab 2.
    /// </summary>
    public void Update7(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 2f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -2f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.Euler(0f, 0f, 4f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.Euler(0f, 0f, -4f));
    }
    public void Update8(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[2], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 2f));
        SimplePool.Spawn(bulletprefab[2], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -2f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.Euler(0f, 0f, 4f));
        SimplePool.Spawn(bulletprefab[1], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.Euler(0f, 0f, -4f));
    }
    public void Update9(Vector3 playerpostion)
    {
        SimplePool.Spawn(bulletprefab[2], playerpostion, Quaternion.Euler(0f, 0f, 0f));
        SimplePool.Spawn(bulletprefab[2], playerpostion + new Vector3(-0.2f, 0, 0), Quaternion.Euler(0f, 0f, 2f));
        SimplePool.Spawn(bulletprefab[2], playerpostion + new Vector3(0.2f, 0, 0), Quaternion.Euler(0f, 0f, -2f));
        SimplePool.Spawn(bulletprefab[2], playerpostion + new Vector3(-0.4f, 0, 0), Quaternion.Euler(0f, 0f, 4f));
        SimplePool.Spawn(bulletprefab[2], playerpostion + new Vector3(0.4f, 0, 0), Quaternion.Euler(0f, 0f, -4f));
    }
}
