/*
 * Moves a pair of bunkers down the screen with a laser between them. Awake caches the first two
 * children and the camera size. Each enable places the pair at height 8 with the children at the
 * left and right screen edges, reactivates both along with the laser, and starts the descent. A
 * player touching this trigger loses 10 on entry and 5 on stay callbacks at every third frame
 * count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TwinBunkerController : MonoBehaviour {
	private float speed = 2;
    private Transform[] bunkers = new Transform[2];
    private void Awake () {
        m_transform = transform;
        for (int i = 0; i < 2; i++) {
            bunkers[i] = transform.GetChild (i); //get list child bunker
        }
        ortSize = Camera.main.orthographicSize;
        aspect = Camera.main.aspect;
    }

    private void OnEnable () {
        m_transform.position = new Vector3 (0, 8, 0);
        bunkers[0].localPosition = new Vector3 (-(ortSize * aspect), 0, 0);
        bunkers[1].localPosition = new Vector3 (+(ortSize * aspect), 0, 0);
        bunkers[0].gameObject.SetActive (true);
        bunkers[1].gameObject.SetActive (true);
        lineLaser.enabled = true; //enable attack laser
        colliderLaser.enabled = true; //enable attack player
        StartCoroutine (moveDown ());
    }

    IEnumerator moveDown () {
        // Stops below -6 even though the target is -8, so starting from 8 the trip is 14 units at
        // 2 per second, about 7 seconds, before pooling.
        while (m_transform.position.y > -6) {
            m_transform.position = Vector3.MoveTowards (m_transform.position, new Vector3 (0, -8, 0), speed * Time.deltaTime);
            yield return null;
        }
        SimplePool.Despawn (gameObject);
    }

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

    private Transform m_transform;
    private float ortSize;
    private float aspect;
    public LineRenderer lineLaser;
    public BoxCollider2D colliderLaser;

    [HideInInspector]
    public LevelManager m_levelManager;
}
