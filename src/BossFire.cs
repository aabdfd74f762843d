/*
 * Sways two weapon bones with random DOTween rotations while idle, and fires on StartFire.
 * StartFire halts the sway, plays an appear effect, then after 1.5 seconds plays the fire
 * particles and restarts the "fire" animation state from its beginning. stopFire starts the sway
 * loop again and stops both particle systems. coroutineidle holds the running sway loop so that
 * threadStartFire can stop that exact instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class BossFire : MonoBehaviour {
    [SerializeField]
    private Transform Bone1, Bone2, BoneFire;
    [SerializeField]
    private int Bone1Min, Bone1Max;
    [SerializeField]
    private int Bone2Min, Bone2Max;
    IEnumerator coroutineidle;
    [SerializeField]
    private ParticleSystem _partFire, part_appear;
    [SerializeField]
    private Animator _fireAnimator;
    // Use this for initialization
    void OnEnable() {
        coroutineidle = weaponIdle();
        StartCoroutine(coroutineidle);
    }
    IEnumerator weaponIdle() {
        while (true) {
            // The integer overload of Random.Range excludes its maximum, so the pause is 1.0 to
            // 2.4 seconds; for example, 17 gives 1.7 seconds.
            yield return new WaitForSeconds(Random.Range(10, 25) / 10.0f);
            // With integer bounds, Bone1Max itself is never chosen. The same holds for Bone2Max on
            // the next line.
            Bone1.DOLocalRotate(new Vector3(0, 0, Random.Range(Bone1Min, Bone1Max)), 0.9f);
            Bone2.DOLocalRotate(new Vector3(0, 0, Random.Range(Bone2Min, Bone2Max)), 0.9f);
            yield return null;
        }
    }
    public void StartFire() {
        StartCoroutine(threadStartFire());
    }
    IEnumerator threadStartFire() {
        // Stops the sway loop before the wait, so it starts no new tweens, and the sway tweens
        // where they are, without snapping to their targets.
        if (coroutineidle != null) {
            StopCoroutine(coroutineidle);
        }
        Bone1.DOKill(false);
        Bone2.DOKill(false);
        part_appear.Play();
        yield return new WaitForSeconds(1.5f);
        _partFire.Play();

        _fireAnimator.Play("fire", 0, 0);
        yield return null;
    }
    void stopFire() {
        coroutineidle = weaponIdle();
        StartCoroutine(coroutineidle);
        part_appear.Stop();
        _partFire.Stop();
    }
}
