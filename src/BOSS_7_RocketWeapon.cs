/*
 * Fires a launcher in bursts. After a 3 s wait it fires three volleys 0.5 s apart; each volley
 * plays GunShot and spawns a rocket at both effect points with that point's rotation. It then
 * calls the given action. StopFire halts the coroutine before that call, which ends any chain
 * built on the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BOSS_7_RocketWeapon : DelagateClass
{
    public event CallBackMethod m_callback;

    public float delayTime;
    public GameObject prefab_rocket;
    public ParticleSystem[] part_effect;
    public Animator m_animator;
    private int hashGunShot;
    void Awake()
    {
        // Hashed once, so no volley has to hash the state name again.
        hashGunShot = Animator.StringToHash("GunShot");
    }
    public void ActiveFire(CallBackMethod action)
    {
        StartCoroutine(threadFire(action));
    }
    public void StopFire()
    {
        StopAllCoroutines();
    }
    private IEnumerator threadFire(CallBackMethod action)
    {
        WaitForSeconds delay1 = new WaitForSeconds(0.5f);
        WaitForSeconds delay2 = new WaitForSeconds(3f);

        yield return delay2;
        for (int i = 0; i < 3; i++){
            yield return delay1;

            m_animator.Play(hashGunShot, 0, 0);
            SoundManager.instance.PlayEnemyMissileLaunch();

            part_effect[0].Play();
            SimplePool.Spawn(prefab_rocket, part_effect[0].transform.position, part_effect[0].transform.rotation);

            part_effect[1].Play();
            SimplePool.Spawn(prefab_rocket, part_effect[1].transform.position, part_effect[1].transform.rotation);
        }
        m_callback = action;
        m_callback();
    }
}
