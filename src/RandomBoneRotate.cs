/*
 * Animates a chain of bones with DOTween. While idle, every timeDelayIdle seconds each listed bone
 * turns to a random z angle within its range. StartFire kills those tweens, stops the idle loop
 * and runs FireToPlayer, which aims endBone at the player twice, 0.3 s apart. Stopfire then
 * restarts the idle motion. Awake finds the player, fire point and particle system once, so
 * endBone needs a child and a player must exist by then.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;

public class RandomBoneRotate : MonoBehaviour {
    [System.Serializable]
    public class Bone {
        public Transform bone_Tranform;
        public float minAngle, maxAngle,timeRotate;
    } 
    public float timeDelayIdle;
    [SerializeField]  
    private Transform endBone;
    public List<Bone> listBone = new List<Bone> ();
    private Coroutine _coroutineIdle;
    private Transform _player;
    private Transform FirePoint;
    private ParticleSystem part_shoot;
    public GameObject prefab_bullet;
    void Awake() {
        _player = GameObject.FindWithTag (Tags.player).transform;
        // Bullets and the shot particles come from endBone's first child.
        FirePoint = endBone.GetChild (0);
        part_shoot = FirePoint.GetComponent<ParticleSystem> ();
    }
    void OnEnable() {
        _coroutineIdle = StartCoroutine (BoneIdle ());
    }

    IEnumerator BoneIdle() {
        while (true) {
            float idleAngle = 0;
            for (int i = 0; i < listBone.Count; i++) {
                idleAngle = Random.Range (listBone[i].minAngle, listBone[i].maxAngle);
                listBone [i].bone_Tranform.DOLocalRotate(new Vector3(0f,0f,idleAngle),listBone[i].timeRotate);
            }    
            yield return new WaitForSeconds (timeDelayIdle);
        }
    }

    public void StartFire() {
        for (int i = 0; i < listBone.Count; i++) {
            listBone [i].bone_Tranform.DOKill ();
        }
        if (_coroutineIdle != null) {
            StopCoroutine (_coroutineIdle);
        }
        StartCoroutine (FireToPlayer (2,.3f));

    }
    public void Stopfire() {
        for (int i = 0; i < listBone.Count; i++) {
            listBone [i].bone_Tranform.DOKill ();
        }   
        // A sequence started while another ran ends here too, so one idle loop replaces the other.
        if (_coroutineIdle != null) {
            StopCoroutine (_coroutineIdle);
        }
        _coroutineIdle = StartCoroutine (BoneIdle ());

    }

    public IEnumerator FireToPlayer(int fireCount,float delayfire){
        float targetAngle = 0;
        for (int i = 0; i < fireCount; i++) {
            if (_player == null) {
                break;
            }
            // Atan2 gives the player's direction in degrees from +x, and 90 is added to it; for
            // example, a player straight below (-90) yields 0.
            targetAngle = Mathf.Atan2 ((_player.position - endBone.position).y, (_player.position - endBone.position).x) * Mathf.Rad2Deg + 90;

            // Fire runs only when the 0.1 s turn completes, so each shot leaves along the final
            // rotation.
            endBone.DORotate (new Vector3(0f,0,targetAngle), 0.1f).OnComplete(Fire);
            yield return new WaitForSeconds (delayfire); 
        } 
        Stopfire ();
    }

    private void Fire() {
        part_shoot.Play ();
        SoundManager.instance.PlayEnemyShot2 ();
        // Random.Range(-1,2) on ints returns -1, 0 or 1, which shifts the spawn point by up to 0.1
        // along x.
        SimplePool.Spawn(prefab_bullet,(FirePoint.position + Vector3.right * Random.Range(-1,2) * 0.1f),endBone.rotation);
    }
}
