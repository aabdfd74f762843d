/*
 * Shows a revive panel with a black overlay and counts down from 6 once per second, then plays the
 * hide animation. ResumeGame cancels it, and InActive hands off to the player's lose sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveController : MonoBehaviour
{
    /* Use for Revive*/
    public Text txtTime;
    private int time = 6;
    private Animator m_animator;
    private int hash_hide_revive;
    private Player m_player;
    public GameObject black;
    private void Awake()
    {
        m_animator = GetComponent<Animator>();
        hash_hide_revive = Animator.StringToHash("Revivehide");
        m_player = GameObject.FindWithTag(Tags.player).GetComponent<Player>();
    }
    private void OnEnable()
    {
        black.SetActive(true);
        time = 6;
        txtTime.text = time.ToString();
        // The coroutine decrements at once, so the label goes 5 through 0, one per second, and
        // hides after six waits.
        StartCoroutine(countdown());

    }
    System.Collections.IEnumerator countdown()
    {

        WaitForSeconds delay = new WaitForSeconds(1);
        while (time > 0)
        {
            time--;
            txtTime.text = time.ToString();
            yield return delay;
        }

        m_animator.Play(hash_hide_revive);

    }
    void InActive()
    {
        // Started on the player, because disabling this object next would stop its own coroutines.
        m_player.StartCoroutine(m_player.delayShowLose());
        gameObject.SetActive(false);

    }
    public void ResumeGame()
    {
        // Stops the countdown so it cannot later play the hide animation.
        StopAllCoroutines();
        gameObject.SetActive(false);
        black.SetActive(false);
    }
    /* End Revive*/

}
