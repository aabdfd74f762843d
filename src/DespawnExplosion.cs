/*
 * Pooled effect that plays its sound if it has one and sound is on, then returns itself to the
 * pool after lifeTime seconds.
 */
using UnityEngine;

public class DespawnExplosion : MonoBehaviour
{
    private AudioSource _audio;

    public float lifeTime = 1;

    private void Awake() {
        DontDestroyOnLoad(gameObject);

        _audio = GetComponent<AudioSource>();
    }

    void OnEnable() {
        if (_audio != null && SoundManager.bOnSound) {
            _audio.Play();
        }

        Invoke("AutoDespawn", lifeTime);
    }

    void AutoDespawn() {
        SimplePool.Despawn(gameObject);
    }
}
