/*
 * Plays the attached AudioSource on each enable unless PlayerPrefs turns sound off, and despawns
 * its object once playback ends.
 */
using UnityEngine;

public class AudioShootPool : MonoBehaviour
{
    AudioSource _audio;
    void Awake()
    {
        _audio = GetComponent<AudioSource>();
    }
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt(Tags.audio_offsound) == 0)
        {
            _audio.Play();
        }
    }
    void Update()
    {
        // A missing key reads as 0 and plays; with sound off nothing plays, so the object despawns
        // on its first Update.
        if (!_audio.isPlaying)
        {
            SimplePool.Despawn(this.gameObject);
        }
    }
}
