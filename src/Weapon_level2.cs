/*
 * After a 3 s wait plus delayTime, fires bursts of three shots 0.6 s apart, resting 3 s between
 * bursts. Each shot plays the GunShot animator state, then a muzzle particle and a pooled bullet
 * at each of two fire points, aimed by that point's rotation.
 */
using System.Collections;
using UnityEngine;
public class Weapon_level2 : MonoBehaviour
{
    public GameObject prefab_bullet;

    public Transform[] FirePoint;
    private ParticleSystem[] partShot;

    private int hashKey;

    public Animator m_animator;

    public float delayTime;
    private void Awake()
    {

        // The state hash is computed once here, so no string lookup happens on each shot.
        hashKey = Animator.StringToHash("GunShot");

        // FirePoint must hold at least two entries, each with a ParticleSystem on the same object;
        // only the first two are used.
        partShot = new ParticleSystem[2];
        partShot[0] = FirePoint[0].GetComponent<ParticleSystem>();
        partShot[1] = FirePoint[1].GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        StartCoroutine(threadShoot());
    }

    private IEnumerator threadShoot()
    {
        WaitForSeconds delay = new WaitForSeconds(0.6f);
        WaitForSeconds restDelay = new WaitForSeconds(3f);
        yield return new WaitForSeconds(3);
        yield return new WaitForSeconds(delayTime);
        while (true)
        {
            for (int i = 0; i < 3; i++)
            {
                Shoot();
                yield return delay;
            }
            yield return restDelay;
        }
    }

    private void Shoot()
    {
        m_animator.Play(hashKey);
        partShot[0].Play();

        SimplePool.Spawn(prefab_bullet, FirePoint[0].position, FirePoint[0].rotation);
        partShot[1].Play();
        SimplePool.Spawn(prefab_bullet, FirePoint[1].position, FirePoint[1].rotation);
    }
}
