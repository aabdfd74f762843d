/*
 * Aims a gun at the player and runs two timed attacks, a five-shot laser and three machine-gun
 * volleys. Each attack starts threadRotation, which turns the gun by a capped step each frame, and
 * ends by calling the caller's callback. StopFire stops every coroutine on this component, so
 * starting one attack cancels the other along with its tracking.
 */
using UnityEngine;
using System.Collections;

public class BOSS_7_BigGunController : DelagateClass {

    private Transform m_transform;
    private Transform transform_player;
    private Coroutine coroutineRotate;

    public ParticleSystem partEnergyLaser, partEnergyLaser_child;
    public GameObject lineLaser;
    public ParticleSystem partMachine;
    public GameObject bullet_1;

    CameraController m_camera;

    /// <summary>
    /// angle2bullet is the angle currently applied to the gun; _angle2bullet is scratch space for
    /// the target and the next step.
    /// </summary>
    Vector3 angle2bullet = Vector3.zero;
    Vector3 _angle2bullet = Vector3.zero;

    public event CallBackMethod m_callback;

    void Start() {
        m_transform = transform;
        transform_player = GameObject.FindGameObjectWithTag(Tags.player).transform;
        m_camera = Camera.main.GetComponent<CameraController>();
    }

    public void ActiveMachineHoming(CallBackMethod action) {
        StopFire();
        StartCoroutine(threadActiveMachineHoming(action));
    }

    public void ActiveLaser(CallBackMethod action) {
        StopFire();
        StartCoroutine(threadActiveLaser(action));
    }

    public void StopFire() {
        // This also ends threadRotation, so the gun stops turning until an attack restarts it.
        StopAllCoroutines();
        partEnergyLaser.Stop();
    }

    IEnumerator threadRotation() {
        while(true) {
            Vector3 angle2point = m_transform.position - transform_player.position;
            angle2point.Normalize();
            // The z angle, in degrees, of the direction from the player to the gun, less 90.
            _angle2bullet = new Vector3(0, 0, Mathf.Atan2(angle2point.y, angle2point.x) * Mathf.Rad2Deg - 90);
            // The shorter way round, so a target angle that wraps past -270 or 90 is not chased
            // the long way.
            float _z = Mathf.DeltaAngle(angle2bullet.z, _angle2bullet.z);
            // Turns at most 0.6 degrees per frame: from 0 toward a target of 10, one frame reaches
            // 0.6.
            _z = Mathf.Clamp(_z, -0.6f, 0.6f);
            _angle2bullet = angle2bullet + Vector3.forward * _z;

            angle2bullet = _angle2bullet;
            m_transform.rotation = Quaternion.Euler(angle2bullet);
            yield return null;
        }
    }

    IEnumerator threadActiveLaser(CallBackMethod action) {
        coroutineRotate = StartCoroutine(threadRotation());
        ParticleSystem.MainModule main = partEnergyLaser_child.main;
        WaitForSeconds delay1 = new WaitForSeconds(1.5f);
        WaitForSeconds delay2 = new WaitForSeconds(0.5f);

        // Together with the first wait in the loop, the first shot fires 3 s after the call.
        yield return delay1;

        for(int i = 0; i < 5; i++) {
            yield return delay1;
            // Aim is frozen from the charge until the beam ends, so each shot goes where the gun
            // pointed when the freeze began. The particle start rotation is set in radians to
            // match it.
            StopCoroutine(coroutineRotate);
            main.startRotation = angle2bullet.z * Mathf.Deg2Rad;
            partEnergyLaser.Play();
            yield return delay2;
            SoundManager.instance.PlayEnemyImpactLaser();
            lineLaser.SetActive(true);
            m_camera.ShakeCameraImpactEffect(0.5f, 0.05f);
            yield return delay2;
            partEnergyLaser.Stop();
            coroutineRotate = StartCoroutine(threadRotation());
        }

        // The assignment replaces whatever m_callback held, and action must not be null or the
        // call throws. Tracking is still running when the callback fires.
        m_callback = action;
        m_callback();
    }

    IEnumerator threadActiveMachineHoming(CallBackMethod action) {
        coroutineRotate = StartCoroutine(threadRotation());
        WaitForSeconds delay1 = new WaitForSeconds(2);
        WaitForSeconds delay2 = new WaitForSeconds(0.1f);
        WaitForSeconds delay3 = new WaitForSeconds(0.5f);

        yield return delay1;

        // A 2 s lead-in, then three volleys of 10 bullets 0.1 s apart with 0.5 s gaps, about 6 s
        // in all. Each bullet takes the gun's rotation at that moment while tracking continues.
        for(int i = 0; i < 10; i++) {
            partMachine.Play();
            SoundManager.instance.PlayEnemyShot3();
            SimplePool.Spawn(bullet_1, partMachine.transform.position, m_transform.rotation);
            yield return delay2;
        }

        yield return delay3;

        for(int i = 0; i < 10; i++) {
            partMachine.Play();
            SoundManager.instance.PlayEnemyShot3();
            SimplePool.Spawn(bullet_1, partMachine.transform.position, m_transform.rotation);
            yield return delay2;
        }

        yield return delay3;

        for(int i = 0; i < 10; i++) {
            partMachine.Play();
            SoundManager.instance.PlayEnemyShot3();
            SimplePool.Spawn(bullet_1, partMachine.transform.position, m_transform.rotation);
            yield return delay2;
        }

        m_callback = action;
        m_callback();
    }
}
