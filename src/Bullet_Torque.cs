using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Torque : MonoBehaviour
{
    private Rigidbody2D _rigid;
    private Vector3 target_point;
    private Camera main_camera;

    // effect
    public GameObject prefab_explosion;
    // move speed
    private float moveSpeed = -1f;


    // life time interval
    private int interval = 10;
    // Damage
    public float Damage = 10;

    private void Awake()
    {
        _rigid = GetComponent<Rigidbody2D>();
        main_camera = Camera.main;
    }

    private void OnEnable() {
        // A reused bullet starts falling at 1 as a new one does, not at the last use's speed.
        moveSpeed = -1f;
        _rigid.velocity = Vector2.up*moveSpeed;

        // The bullet first drifts to a random point for 2 seconds, then spins and falls.
        StartCoroutine(firstVelocity());
        StartCoroutine(LifeTime());
    }

    private void OnDisable() {
        // Stops the drift and life-time coroutines so the next enable starts them from the beginning.
        StopAllCoroutines();
    }    


    private void OnTriggerEnter2D(Collider2D _object) {
        if (_object.CompareTag(Tags.player)) {

            SimplePool.Spawn(prefab_explosion, transform.position, Quaternion.identity);
            SimplePool.Despawn(gameObject);
        }
    }


    private IEnumerator firstVelocity() {
        moveSpeed = 0;
        // The integer Random.Range excludes its max, so x falls in -3.0..3.0 and y in 2.0..4.9.
        target_point = new Vector3(0.1f*Random.Range(-30,31), 0.1f*Random.Range(20,50), 0);



        float driftTime= 2f;
        while (driftTime > 0) {
            // Steps 0.1 units per frame, so the drift speed depends on frame rate.
            transform.position = Vector3.MoveTowards(this.transform.position, target_point, 0.1f);

            // Any yielded value that is not a yield instruction waits one frame.
            yield return driftTime -= Time.deltaTime;
        }

        moveSpeed = 2.0f;
        _rigid.velocity = Vector2.down*moveSpeed;



        _rigid.AddTorque(360);

    }

    private IEnumerator LifeTime() {


        while (true) {

            // Checks only every 10th frame; x may go half a screen past either side before
            // despawn.
            if (Time.frameCount % interval == 0) {
                Vector3 _viewport = main_camera.WorldToViewportPoint(transform.position);
                if (_viewport.y < 0 || _viewport.y > 1 || _viewport.x < -0.5f || _viewport.x > 1.5f) {

                    SimplePool.Despawn(gameObject);
                }

            }

            yield return null;
        }



    }


}
