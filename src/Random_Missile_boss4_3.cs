/*
 * A pooled missile flies at a fixed speed along its local negative x axis. For a random 0.4–0.6 s
 * after it is enabled, it turns at a random constant rate. On its first contact with the player it
 * spawns an explosion and returns to the pool. Turning starts as soon as the missile is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(Rigidbody2D))]
public class Random_Missile_boss4_3 : MonoBehaviour
{
    Rigidbody2D myRigid;
    private float moveSpeed = -5f;
    public float rotateSpeed = 300f;
    Transform target;

    [HideInInspector]
    public float Damage = 30;
    float timeHoming;
    bool firsttrigger;
    public GameObject prefab_explosion;
    void Awake()
    {
        myRigid = GetComponent<Rigidbody2D>();
    }
    void OnEnable()
    {
        firsttrigger = true;

        // Range(int,int) excludes its maximum, so the result is 4, 5 or 6, giving 0.4, 0.5 or 0.6
        // s.
        timeHoming = UnityEngine.Random.Range(4, 7) * 0.1f;
        beginHoming();
    }
    void OnDisable()
    {
        StopAllCoroutines();
        CancelInvoke();
    }
    void Update()
    {
        myRigid.velocity = transform.right * moveSpeed;
    }

    void OnTriggerEnter2D(Collider2D _object)
    {
        if (_object.CompareTag(Tags.player) && firsttrigger)
        {
            firsttrigger = false;
            SimplePool.Spawn(prefab_explosion, transform.position, Quaternion.identity);
            SimplePool.Despawn(this.gameObject);
        }
    }
    public void resetRotation()
    {
        target = IceWeapon._target;
        if (IceWeapon.bDirection)
        {
            // beginHoming replaces target with the player again.
            beginHoming();
        }
    }
    void _DeSpawn()
    {
        SimplePool.Despawn(this.gameObject);
    }
    public void beginHoming()
    {
        target = GameObject.FindWithTag(Tags.player).transform;
        StartCoroutine(Homing());
    }
    IEnumerator Homing()
    {
        // The factor is 0.1–0.4, so the turn rate is 30–120 deg/s. It is always positive, and it
        // ignores target.
        float value = UnityEngine.Random.Range(1, 5) * 0.1f;
        while (timeHoming > 0)
        {
            myRigid.angularVelocity = rotateSpeed * value;
            timeHoming -= Time.deltaTime;
            yield return null;
        }
        // The missile stops turning and continues straight.
        myRigid.angularVelocity = 0f;
    }
}
