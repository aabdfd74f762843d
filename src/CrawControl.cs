/*
 * Plays the "default" animation on six objects in two groups of three. Each time it is enabled, it
 * caches their Animators and starts a loop that waits 3 to 6 whole seconds and then fires two
 * coroutines. The first coroutine animates objects 0–2 after 0.2–0.4 s, and the second animates
 * 3–5 after 0.7–1.2 s. Each picks one of three orders, spaced delaytime (0.05 s) apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrawControl : MonoBehaviour {
    public GameObject[] ListCraw = new GameObject[6];
    /// <summary>
    /// Every one of the six ListCraw entries must be set and carry an Animator.
    /// </summary>
    Animator[] CrawAnimator = new Animator[6];
    float delaytime = 0.05f;
    void OnEnable () {
        for (int i = 0; i < 6; i++) {
            CrawAnimator[i] = ListCraw[i].GetComponent<Animator> ();
        }
        StartCoroutine (CrawAnimate ());
    }

    IEnumerator CrawAnimate () {
        while (true) {
            // The integer Random.Range excludes its upper bound, so the wait is 3, 4, 5 or 6
            // seconds.
            yield return new WaitForSeconds (Random.Range (3, 7));
            StartCoroutine (Craw1Animate ());
            StartCoroutine (Craw2Animate ());
        }
    }

    IEnumerator Craw1Animate () {
        // Range(2, 5) yields 2 to 4, giving a delay of 0.2, 0.3 or 0.4 seconds.
        yield return new WaitForSeconds (Random.Range (2, 5) / 10f);
        int rand = Random.Range (0, 3);
        if (rand == 0) {
            // Normalized time 0 restarts the state from its beginning even if it is already
            // playing.
            CrawAnimator[0].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[1].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[2].Play ("default", 0, 0);
        } else if (rand == 1) {
            CrawAnimator[1].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[0].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[2].Play ("default", 0, 0);
        } else {
            CrawAnimator[2].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[1].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[0].Play ("default", 0, 0);
        }
        yield return null;
    }

    IEnumerator Craw2Animate () {
        yield return new WaitForSeconds (Random.Range (7, 13) / 10f);
        int rand = Random.Range (0, 3);
        if (rand == 0) {
            CrawAnimator[3].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[4].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[5].Play ("default", 0, 0);
        } else if (rand == 1) {
            // In this group the second and third orders are rotations (4-5-3, 5-3-4) rather than
            // reversals.
            CrawAnimator[4].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[5].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[3].Play ("default", 0, 0);
        } else {
            CrawAnimator[5].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[3].Play ("default", 0, 0);
            yield return new WaitForSeconds (delaytime);
            CrawAnimator[4].Play ("default", 0, 0);
        }
        yield return null;
    }
}
