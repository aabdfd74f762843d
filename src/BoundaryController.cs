/*
 * Removes projectiles, pickups and asteroids that enter this trigger at the play area's edge,
 * returning them to SimplePool instead of destroying them.
 */
using UnityEngine;

public class BoundaryController : MonoBehaviour {
    /// <summary>
    /// When true, items and coins touching this edge are left alone, while projectiles are still
    /// despawned.
    /// </summary>
    public bool topBoundary;

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag(Tags.bullet_player) || other.CompareTag(Tags.rocket_player) ||
            other.CompareTag(Tags.bullet_sin_player) || other.CompareTag(Tags.bullet_ice_player)) {
            SimplePool.Despawn(other.gameObject);
        } else if (other.CompareTag(Tags.rocket_enemy)) {
            SimplePool.Despawn(other.gameObject);
        } else if (other.CompareTag(Tags.bulletenemy)) {
            SimplePool.Despawn(other.gameObject);
        } else if (other.CompareTag(Tags.bulletenemy2)) {
            SimplePool.Despawn(other.gameObject);
        } else if (other.CompareTag(Tags.bullet_torque_enemy)) {
            SimplePool.Despawn(other.gameObject);
        } else if (other.CompareTag(Tags.item) && !topBoundary) {
            SimplePool.Despawn(other.gameObject);
        } else if (other.CompareTag(Tags.coin) && !topBoundary) {
            SimplePool.Despawn(other.gameObject);
        } else if (other.CompareTag(Tags.asteriod) || other.CompareTag(Tags.bullet_torque_enemy)) {
            SimplePool.Despawn(other.transform.parent.gameObject);
        }
    }
}
