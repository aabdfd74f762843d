/*
 * Sprays rings of bullets while swinging. ActiveFire starts two tweens that rotate the object
 * between z 60 and z 0, 1.5 s each way, each one starting the other on completion. It also starts
 * a coroutine that fires and then calls the given action. The swing keeps running after the burst
 * and stops only when StopFire kills it along with the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
public class BOSS_7_SpreadWeapon : DelagateClass
{
    public event CallBackMethod m_callback;

    public GameObject prefab_bullet;

    public ParticleSystem part_effect;

    public Tween asd;

    public void ActiveFire(CallBackMethod action)
    {

        rotatePingPong();
        StartCoroutine(threadFire(action));
    }

    public void StopFire()
    {
        transform.DOKill();
        StopAllCoroutines();
    }

    private void rotatePingPong()
    {
        transform.DORotate(new Vector3(0, 0, 60), 1.5f, RotateMode.Fast).OnComplete(rotatePingPong_back);
    }

    private void rotatePingPong_back()
    {
        transform.DORotate(new Vector3(0, 0, 0), 1.5f, RotateMode.Fast).OnComplete(rotatePingPong);
    }

    private IEnumerator threadFire(CallBackMethod action)
    {
        WaitForSeconds delay1 = new WaitForSeconds(0.1f);
        WaitForSeconds delay2 = new WaitForSeconds(1.5f);

        part_effect.Play();
        float time2Stop = 3;

        // Every 0.1 s tick spawns six bullets 60° apart around the current heading, for about 3 s,
        // which is roughly 30 ticks. The effect then stops, and a 1.5 s pause comes before the
        // callback.
        while (time2Stop > 0)
        {
            time2Stop -= 0.1f;
            SoundManager.instance.PlayEnemyShot3();
            
            SimplePool.Spawn(prefab_bullet, this.transform.position, this.transform.rotation);
            SimplePool.Spawn(prefab_bullet, this.transform.position, Quaternion.Euler(0,0, this.transform.eulerAngles.z - 60));
            SimplePool.Spawn(prefab_bullet, this.transform.position, Quaternion.Euler(0, 0, this.transform.eulerAngles.z - 120));
            SimplePool.Spawn(prefab_bullet, this.transform.position, Quaternion.Euler(0, 0, this.transform.eulerAngles.z - 180));
            SimplePool.Spawn(prefab_bullet, this.transform.position, Quaternion.Euler(0, 0, this.transform.eulerAngles.z - 240));
            SimplePool.Spawn(prefab_bullet, this.transform.position, Quaternion.Euler(0, 0, this.transform.eulerAngles.z - 300));
            yield return delay1;
        }


        part_effect.Stop();
        yield return delay2;
        m_callback = action;
        m_callback();
    }

}
