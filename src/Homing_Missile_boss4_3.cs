/*
 * A pooled missile flies at a fixed speed along its local negative x axis. For a short window
 * after it is enabled, it steers toward the object tagged as the player. On its first contact with
 * the player it spawns an explosion and returns itself to the pool. Homing and the per-use flags
 * are reset in OnEnable, and OnDisable cancels pending work, so each reuse starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Homing_Missile_boss4_3 : MonoBehaviour
{
    Rigidbody2D myRigid;
    /// <summary>
    /// Negative, so Update pushes the body opposite to transform.right.
    /// </summary>
    private float moveSpeed = -4f;
    private float rotateSpeed = 300f;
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

        // Homing counts this down to zero, so it has to be refilled on every reuse. Homing begins
        // 0.2 s after enabling, and CancelInvoke in OnDisable drops that call if the missile is
        // despawned first.
        timeHoming = 0.5f;
        Invoke("beginHoming", 0.2f);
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
        // beginHoming overwrites target with the player's transform, so IceWeapon._target is kept
        // only when bDirection is false.
        if (IceWeapon.bDirection)
        {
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
        while (timeHoming > 0)
        {
            Vector2 point2Target = (Vector2)target.position - (Vector2)transform.position;
            point2Target.Normalize();
            // The z of the cross product sets the turn direction and strength. For example, with
            // the target straight up (0,1) and right = (1,0), z = 0·0 − 1·1 = −1, which gives −300
            // deg/s.
            float value = Vector3.Cross(point2Target, transform.right).z;
            myRigid.angularVelocity = rotateSpeed * value;
            timeHoming -= Time.deltaTime;
            yield return null;
        }
        // After the window the missile stops turning and flies straight.
        myRigid.angularVelocity = 0f;
    }
}
