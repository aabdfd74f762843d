/*
 * Plays the win button's show animation, the shake animation on a second animator and a swoosh
 * sound. It also turns on the tutorial flag and shows the black object each time it is enabled.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    private Animator m_animator;
    private AudioSource m_audio;
    public Animator x2_animator;
    public GameObject black;

    void Awake()
    {
        //Defined Animator and Audio
        m_animator = GetComponent<Animator>();
        m_audio = GetComponent<AudioSource>();
    }
    void OnEnable()
    {
        black.SetActive(true);
    }

    public void ButtonShow()
    {
        m_animator.Play(Hashes.win_button_show);
    }

    void PlaySwooshEffect()
    {
        // GetInt returns 0 for a missing key, so the sound plays unless the setting has been saved
        // as nonzero.
        if (PlayerPrefs.GetInt(Tags.audio_offsound) == 0)
            m_audio.Play();
    }

    void shakeX2button()
    {
        x2_animator.Play(Hashes.shake_x2);
    }

    void playTutorial()
    {
        Tutorial.StartTutorial = true;
    }
}
