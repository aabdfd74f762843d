using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The laser weapon: fires BulletLaser shots from the ship while enabled and keeps the live ones,
/// oldest first, in m_list; a shot that hits cuts itself and the later ones out of the list.
/// </summary>
public class PlayerWeapon_Laser : MonoBehaviour
{
    public static List<GameObject> m_list = new List<GameObject>();
    public GameObject bulletprefab;

    void OnEnable()
    {
        StartCoroutine(threadShoot());
        SoundManager.Play(Tags.audio_laser);
    }

    void OnDisable()
    {
        StopAllCoroutines();
        m_list.Clear();
        SoundManager.Stop(Tags.audio_laser);
    }

    IEnumerator threadShoot()
    {
        // Read once per enable, like the other weapons: Speed 5 gives 0.2 s between volleys.
        WaitForSeconds delay = new WaitForSeconds(1f / ShipManager.CollectionShip[ShipManager.SelectedShip].Speed);
        while (true)
        {
            // Super power fires the level 10 volley.
            Shoot(Player.bSupperPower ? 10 : Player.StatusUpdate);
            yield return delay;
        }
    }

    /// <summary>
    /// One beam up to level 3, two from level 4, three from level 8, side by side 0.3 apart.
    /// </summary>
    void Shoot(int level)
    {
        m_list.RemoveAll(shot => shot == null || !shot.activeSelf);
        int count = 1 + level / 4;
        for (int i = 0; i < count; i++)
        {
            Vector3 offset = Vector3.right * 0.3f * (i - (count - 1) / 2f);
            m_list.Add(SimplePool.Spawn(bulletprefab, transform.position + offset, Quaternion.identity));
        }
    }
}
