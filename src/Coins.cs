/*
 * Coins pop out with a random force, tilt and gravity when enabled. While the player's magnet is
 * on and the player is within RangeMagnet, a coin turns kinematic and moves toward the player. A
 * collision, such as landing, starts a 1.2-second despawn timer. Touching the player spawns a
 * pickup sound and returns the coin to the pool. Update relies on Start having found a
 * player-tagged object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coins : MonoBehaviour
{
    public enum coin_type
    {
        gold,
        silver,
        copper
    }





    public coin_type type;

    private Rigidbody2D _rigid;
    private Transform transformPlayer;
    private Transform _transform;
    private Player playerController;

    private bool bFollow;
    private float speed;

    private Camera main_camera;



    public GameObject _audioGetCoin;



    private void Awake() {
        _transform = transform;
        _rigid = GetComponent<Rigidbody2D>();

        speed = 8.0f;
    }



    private void Start() {
        GameObject goPlayer = GameObject.FindWithTag(Tags.player);

        transformPlayer = goPlayer.transform;
        playerController = goPlayer.GetComponent<Player>();

        main_camera = Camera.main;


    }

    private void OnEnable() {
        // A pooled coin may have been left kinematic by the magnet pull, and forces have no effect
        // on a kinematic body.
        _rigid.isKinematic = false;


        // Integer Random.Range excludes the maximum, so the horizontal force is -100 to 99 and the
        // vertical force is 100 to 149, always upward.
        int offsetX = Random.Range(-100, 100);
        int offsetY = Random.Range(100, 150);

        _rigid.AddForce(new Vector2(offsetX, offsetY));
        _transform.rotation = Quaternion.Euler(0, 0, Random.Range(30, 330));
        // Integers 5 to 10 divided by 10 give a gravity scale from 0.5 to 1.0.
        _rigid.gravityScale = Random.Range(5, 11) / 10.0f;
    }

    private void OnDisable() {
        // This stops a pending LifeTime coroutine, so a coin reused from the pool cannot despawn
        // from an old timer.
        CancelInvoke();
        StopAllCoroutines();
    }

    private void Update() {

        if (playerController.bMagnet) {
            if (Vector3.Distance(transformPlayer.position, _transform.position) < playerController.RangeMagnet) {
                bFollow = true;
            }
            else {
                bFollow = false;
                // Out of range it falls again, so it can still land and start its despawn timer.
                _rigid.isKinematic = false;
            }

            if (bFollow) // 따라가기
            {
                if (_rigid.isKinematic == false) {
                    // Kinematic keeps gravity from fighting the pull.
                    _rigid.isKinematic = true;
                }

                // Space.World keeps the step independent of the coin's random rotation. For
                // example, 8 × 0.016 ≈ 0.13 units per frame at 60 fps.
                _transform.Translate((transformPlayer.position - _transform.position).normalized * speed * Time.deltaTime, Space.World);
            }
        }
    }

    private void StopForce() {
        _rigid.velocity = Vector2.zero;
    }

    private IEnumerator LifeTime() {
        yield return new WaitForSeconds(1.2f);
        SimplePool.Despawn(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag(Tags.player)) {
            SimplePool.Spawn(_audioGetCoin, Vector3.zero, Quaternion.identity);
            SimplePool.Despawn(gameObject);
        }
    }

    /// <summary>
    /// Every collision starts another timer, and the first one to finish despawns the coin.
    /// </summary>
    private void OnCollisionEnter2D() {
        StartCoroutine(LifeTime());
    }


}
