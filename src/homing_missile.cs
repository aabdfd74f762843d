/*
 * Missile that steers toward the player while homing time remains, then flies straight and returns
 * to the pool two seconds later. Hitting the player first applies Damage through DecreaseDamage,
 * spawns an explosion and despawns it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class homing_missile : MonoBehaviour {

    // rigidbody
    private Rigidbody2D myRigid;
    private GameObject target;

    // rotate speed; 회전 속력
    public GameObject explosionEffect;
    private float moveSpeed = -3;
    private float rotateSpeed = 200;
    private float timeHoming = 3;

    // Damage
    public float Damage = 10;

    private void Awake()
    {
        myRigid = GetComponent<Rigidbody2D>();
        target = GameObject.FindWithTag(Tags.player);
    }

    private void OnEnable() {
        // Homing lasts 1 second on each enable, which replaces the field's initial 3.
        timeHoming = 1;
        StartCoroutine(Homing());

        if (LevelManager.SelectedLevel > 24) {
            Damage = 40;
        }
    }


    private void OnTriggerEnter2D(Collider2D _object) {
        if (_object.CompareTag(Tags.player)) {

            _object.GetComponent<Player>().DecreaseDamage(Damage);

            SimplePool.Spawn(explosionEffect, transform.position, Quaternion.identity);

            SimplePool.Despawn(gameObject);
        }
    }


    IEnumerator Homing()
    {
        while(timeHoming>0)
        {
            Vector2 point2Target = (Vector2)target.transform.position - (Vector2)transform.position;
            point2Target.Normalize();

            // The z value is the sine of the angle between the target direction and
            // transform.right. Its sign picks the turn direction and its size scales the turn, up
            // to ±200 degrees per second.
            float value = Vector3.Cross(point2Target, transform.right).z;

            myRigid.angularVelocity = rotateSpeed * value;
            // Because moveSpeed is negative, the missile flies along -right at 3 units per second.
            myRigid.velocity = transform.right * moveSpeed;

            timeHoming -= Time.deltaTime;
            yield return null;
        }

        // The spin stops but the last velocity stays, so the missile coasts straight until
        // despawn.
        myRigid.angularVelocity = 0;

        yield return new WaitForSeconds(2.0f);

        SimplePool.Despawn(gameObject);
    }
}
