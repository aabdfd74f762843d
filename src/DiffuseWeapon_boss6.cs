/*
 * After delayTime, fires volleys forever, each a fan of five pooled bullets from this object's
 * position. Each cycle is three volleys 1.5 s apart with a shot sound, then four silent volleys
 * 0.3 s apart if bIncreasePower is set, then a 4 s rest. Awake caches the transform that
 * FireBeamBullet reads.
 */
using System.Collections;
using UnityEngine;
public class DiffuseWeapon_boss6 : MonoBehaviour
{
    public GameObject prefab_bullet;

    private Transform m_transform;

    public float delayTime;
    public bool bIncreasePower;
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
        yield return new WaitForSeconds(delayTime);
        // The waits are built once and reused on every loop pass.
        WaitForSeconds delay = new WaitForSeconds(1.5f);
        WaitForSeconds delay2 = new WaitForSeconds(4f);
        WaitForSeconds delay3 = new WaitForSeconds(0.3f);
        while (true)
        {
            for (int i = 0; i < 3; i++)
            {
                SoundManager.instance.PlayEnemyShot3();
                FireBeamBullet();
                yield return delay;
            }
            // This is checked at the start of every cycle, so a change takes effect on the next
            // cycle.
            if (bIncreasePower)
            {
                for (int i = 0; i < 4; i++)
                {
                    FireBeamBullet();
                    yield return delay3;
                }
            }
            yield return delay2;
        }
    }

    private void FireBeamBullet()
    {
        // The centre bullet is unrotated. The others sit 0.1 and 0.2 units to each side along x
        // and are turned about z by matching angles, for example +0.2 x with +20 degrees.
        Fire(m_transform.position, Vector3.zero);
        Fire(m_transform.position + Vector3.right * 0.1f, Vector3.forward * 10);
        Fire(m_transform.position + Vector3.right * -0.1f, Vector3.forward * -10);
        Fire(m_transform.position + Vector3.right * 0.2f, Vector3.forward * 20);
        Fire(m_transform.position + Vector3.right * -0.2f, Vector3.forward * -20);
    }

    private void Fire(Vector3 _position, Vector3 _rotation)
    {
        SimplePool.Spawn(prefab_bullet, _position, Quaternion.Euler(_rotation));
    }
}
