/*
 * Loops an LED panel animation: the animator's "switch" flag waits five seconds, turns on for
 * three, then turns off, for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class LedControl : MonoBehaviour
{

    private Animator _animator;

    // Use this for initialization
    void Start()
    {
        _animator = GetComponent<Animator>();
        StartCoroutine(SwitchLedAnimation());
    }

    IEnumerator SwitchLedAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(5.0f);
            //LedPanel trio
            _animator.SetBool("switch", true);
            yield return new WaitForSeconds(3.0f);
            _animator.SetBool("switch", false);
            // Waiting one more frame makes each cycle last about eight seconds plus a frame.
            yield return null;
        }
    }


}
