/*
 * Handles one half of a twin bunker. Player projectiles that enter its trigger reduce its health
 * by their Damage. When health runs out, it hides itself, switches off the shared laser line and
 * laser collider it was given, and asks the controller's level manager to recount enemies.
 */
using UnityEngine;

public class ChildOfTwinBunker : MonoBehaviour {

    public LineRenderer lineLaser;
    public BoxCollider2D colliderLaser;
    public TwinBunkerController m_controller;

    private int Health = 300;

    /// <summary>
    /// A hit that takes health to zero or below triggers the shutdown; for example, 300 minus a
    /// 320-damage hit gives -20. After this the object is inactive and gets no further trigger
    /// callbacks.
    /// </summary>
    private void DecreaseHealth (int damage) { //calculate health
        Health -= damage;
        if (Health <= 0) {
            gameObject.SetActive (false);
            lineLaser.enabled = false; //disable attack laser
            colliderLaser.enabled = false; //disable attack player
			m_controller.m_levelManager.CheckTotalChicken ();
        }
    }

    private void OnTriggerEnter2D (Collider2D _bullet) {
        if (_bullet.CompareTag (Tags.rocket_player))//check other trigger
        {
            DecreaseHealth (_bullet.gameObject.GetComponent<Missile> ().Damage);
            _bullet.gameObject.GetComponent<Missile> ().TriggerEnemy ();
        }
        if (_bullet.CompareTag (Tags.bullet_player)) {
            DecreaseHealth (_bullet.gameObject.GetComponent<Bullet1> ().Damage);
        }
        if (_bullet.CompareTag (Tags.bullet_ice_player)) {
            DecreaseHealth (_bullet.gameObject.GetComponent<IceBullet> ().Damage);
        }
        if (_bullet.CompareTag (Tags.laser_player)) {
            DecreaseHealth (_bullet.gameObject.GetComponent<BulletLaser> ().Damage);
        }
        if (_bullet.CompareTag (Tags.bullet_sin_player)) {
            DecreaseHealth (_bullet.gameObject.GetComponent<BulletSin> ().Damage);
        }
    }
}
