/*
 * Loops forever: plays the charge particle for 1.5 s, then fires three pooled bullets 0.35 s apart
 * from the cached position with no rotation. It then stops the particle and rests 2 s.
 */
using System.Collections;
using UnityEngine;
public class WaveWeaponController : MonoBehaviour
{
    public GameObject prefab_bullet;

    public ParticleSystem partEnergy;

    private Transform m_transform;
    private void Awake()
    {
        m_transform = transform;
    }

    private void OnEnable()
    {
        StartCoroutine(threadShot());
    }
    private IEnumerator threadShot()
    {
        WaitForSeconds delay = new WaitForSeconds(0.35f);
        WaitForSeconds restDelay = new WaitForSeconds(2f);
        WaitForSeconds chargeDelay = new WaitForSeconds(1.5f);
        while (true)
        {
            partEnergy.Play();
            yield return chargeDelay;
            for (int i = 0; i < 3; i++)
            {
                Fire();
                yield return delay;
            }
            partEnergy.Stop();
            yield return restDelay;
        }
    }
    private void Fire()
    {
        // The sound plays once for every bullet.
        SoundManager.instance.PlayEnemyShot2();
        SimplePool.Spawn(prefab_bullet, m_transform.position, Quaternion.identity);
    }
}
