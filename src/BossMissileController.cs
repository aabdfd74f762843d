/*
 * Plays the missile launch animation on StartFire and shows the held missile sprite through
 * PrepareMissible. SpawnMissile then takes a pooled missile at the sprite's exact position and
 * rotation, starts it moving, and hides the sprite.
 */
using UnityEngine;

public class BossMissileController : MonoBehaviour {
    [SerializeField]
    private GameObject MissilePrefabs, MissileSprite;
    [SerializeField]
    private Animator _animator;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    void SpawnMissile() {
        SoundManager.Play(Tags.audio_missile);
        SimplePool.Spawn(MissilePrefabs, MissileSprite.transform.position, MissileSprite.transform.rotation).GetComponent<MissileBoss>().startMove();
        MissileSprite.SetActive(false);
    }
    public void StartFire() {
        SoundManager.Play(Tags.audio_weap_apear);
        _animator.Play("MissileFire", 0, 0);
    }
    public void PrepareMissible() {
        MissileSprite.SetActive(true);
    }
}
