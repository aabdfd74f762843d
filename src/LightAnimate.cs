/*
 * While enabled, replays the Animator's "Light" state from the start at random intervals of 2.0 to
 * 4.9 seconds, since the int range excludes 50.
 */
using System.Collections;
using UnityEngine;

public class LightAnimate : MonoBehaviour
{
    private Animator _animator;

    private void OnEnable()
    {
        _animator = GetComponent<Animator>();
        StartCoroutine(LightAnimation());
    }

    private IEnumerator LightAnimation()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(20, 50) / 10f);
            _animator.Play("Light", 0, 0f);
        }
    }
}
