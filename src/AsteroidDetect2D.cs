/*
 * Passes 2D trigger hits on this collider to the Done_DestroyByContact component on the parent, so
 * the parent handles health and despawning.
 */
using UnityEngine;
using DG.Tweening;

public class AsteroidDetect2D : MonoBehaviour {


    private Done_DestroyByContact _destroyByContact;


    void Start() {
        // The parent must carry Done_DestroyByContact, or every hit below would call into null.
        _destroyByContact = transform.parent.GetComponent<Done_DestroyByContact>();

    }

    void OnTriggerEnter2D(Collider2D other) {

        if (other.CompareTag(Tags.bullet_player) ||
            other.CompareTag(Tags.bullet_sin_player) ||
            other.CompareTag(Tags.bullet_ice_player) ||
            other.CompareTag(Tags.laser_player)
        ) {
            _destroyByContact.DecreaseHealth(10);
        }

        // Rockets cost the same 10 health, and the Missile is also told it hit.
        if (other.CompareTag(Tags.rocket_player)) {
            _destroyByContact.DecreaseHealth(10);
            other.GetComponent<Missile>().TriggerEnemy();
        }


        if (other.CompareTag(Tags.player)) {
            _destroyByContact.DeSpawn();
        }

    }


}
