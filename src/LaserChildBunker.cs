/*
 * Damages a collider tagged as the player: 10 once on entering this trigger, then 5 on each stay
 * callback that falls on a frame count divisible by 3.
 */
using UnityEngine;

public class LaserChildBunker : MonoBehaviour {
    private void OnTriggerEnter2D (Collider2D other) {
        if (other.CompareTag (Tags.player)) {
            other.GetComponent<Player> ().DecreaseDamage (10);
        }
    }

    private void OnTriggerStay2D (Collider2D other) {
        if (Time.frameCount % 3 == 0) {
            if (other.CompareTag (Tags.player)) {
                other.GetComponent<Player> ().DecreaseDamage (5);
            }
        }
    }
}
