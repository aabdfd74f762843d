/*
 * Stretches a line between two target enemies every frame and hurts the player while the player is
 * inside its trigger. StartConnectEnemy should be called once Damage and both targets are set. The
 * coroutine then sizes the mask to the targets' distance, rotates the line and centres it between
 * them, and hides the visuals when the targets are further apart vertically than the camera's full
 * height. When either target goes inactive, the line returns itself to the pool; disabling stops
 * all damage and clears both targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LineConnectEnemy : MonoBehaviour {
    private void Awake () {
        // Full visible height in world units, twice the orthographic half-height; for example,
        // size 5 gives 10.
        RangeCameray = Camera.main.orthographicSize * 2;
    }

    private void OnEnable () {

    }

    public void StartConnectEnemy () {
        StartCoroutine (threatConnectEnemy ());
    }

    private IEnumerator threatConnectEnemy () {
        while (targetEnemy1.activeSelf && targetEnemy2.activeSelf) {
            maskLine.localScale = new Vector3 (Vector2.Distance (targetEnemy1.transform.position, targetEnemy2.transform.position), .2f, 1);
            Vector3 dir = targetEnemy2.transform.position - targetEnemy1.transform.position;
            // Atan2 gives the heading from target 1 to target 2; for example, a dir of (1,1)
            // yields 45 degrees about the Z axis.
            float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
            transform.position = (targetEnemy2.transform.position + targetEnemy1.transform.position) / 2;

            if (Mathf.Abs (targetEnemy1.transform.position.y - targetEnemy2.transform.position.y) > RangeCameray) {
                maskgameobject.SetActive (false);
                spritegameobject.SetActive (false);
            } else {
                maskgameobject.SetActive (true);
                spritegameobject.SetActive (true);
            }
            yield return null;
        }
        SimplePool.Despawn (this.gameObject);
    }

    private void OnTriggerEnter2D (Collider2D _player) {
        if (_player.CompareTag (Tags.player)) {
            attackPlayer = StartCoroutine (decreaseHealthPlayer (_player.gameObject.GetComponent<Player> ()));
        }
    }

    private void OnTriggerExit2D (Collider2D _player) {
        if (_player.CompareTag (Tags.player) && attackPlayer != null) {
            StopCoroutine (attackPlayer);
        }
    }

    IEnumerator decreaseHealthPlayer (Player _playerClass) {
        while (true) {
            // Repeats every 0.3 seconds until OnTriggerExit2D or OnDisable stops the coroutine.
            _playerClass.DecreaseDamage (Damage);
            yield return new WaitForSeconds (.3f);
        }
    }

    private void OnDisable () {
        StopAllCoroutines ();
        targetEnemy1 = null;
        targetEnemy2 = null;
    }

    [HideInInspector]
    public float Damage;

    [HideInInspector]
    public GameObject targetEnemy1;

    [HideInInspector]
    public GameObject targetEnemy2;

    [SerializeField]
    private Transform maskLine;

    private Coroutine attackPlayer;
    private float RangeCamerax;
    private float RangeCameray;

    [SerializeField]
    private GameObject maskgameobject;
    [SerializeField]
    private GameObject spritegameobject;
}
