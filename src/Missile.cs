/*
 * Moves a pooled missile forward at a fixed speed each frame while angular velocity turns it
 * toward a locked enemy or, with none, a fixed fallback direction. The first enemy-tagged collider
 * to enter its trigger becomes the target, and losing that target brings back the fallback. It
 * despawns after five seconds, or when TriggerEnemy is called, which also spawns the explosion
 * effect.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// Homing missile: steers toward the first enemy entering its trigger, otherwise toward the point
/// (0, 5) at the top middle of the screen, and despawns after 5 s.
/// </summary>
public class Missile : MonoBehaviour
{
    private Transform myTransform;
    public GameObject target_temp, targetprefab, EffectExplore;
    private GameObject target;
    private Vector2 point2Target;
    private float valueangle;
    public float speed = 5;
    public float rotatingSpeed = 600;
    public int Damage = 20;
    private Rigidbody2D rb;
    public int levelBonus;
    private bool firsttrigger, NoEnemyInRange;

    void Awake()
    {
        myTransform = transform;
        // Damage is recomputed from the selected ship's BasePower plus levelBonus when the object
        // first wakes, replacing the inspector value; later changes to levelBonus are not picked
        // up.
        Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower + levelBonus;
        rb = GetComponent<Rigidbody2D>();
    }
    private void OnEnable()
    {
        // These are reset on each enable because pooled instances are reused.
        rotatingSpeed = 600;
        NoEnemyInRange = true;
        firsttrigger = true;
        StartCoroutine(LifeTime(5f));

    }
    private void OnDisable()
    {

    }
    // Update is called once per frame
    void Update()
    {

        if (NoEnemyInRange)
        {
            point2Target = myTransform.position - new Vector3(0, 5, 0);
            point2Target.Normalize();
            // The z of the cross product of two unit vectors is the sine of the angle between
            // them. So the turn rate falls to zero as they line up, and its sign picks the turn
            // direction.
            valueangle = Vector3.Cross(point2Target, myTransform.right).z;
            rb.angularVelocity = rotatingSpeed * valueangle;
        }
        else
        {
            if (target != null)
            {
                point2Target = myTransform.position - target.transform.position;
                point2Target.Normalize();
                valueangle = Vector3.Cross(point2Target, myTransform.right).z;
                rb.angularVelocity = rotatingSpeed * valueangle;
            }
            else
            {
                // The target reference is null or destroyed, so the missile steers by the fallback
                // until a new enemy enters the trigger.
                NoEnemyInRange = true;
            }
        }
        // Velocity is reset along the current facing each frame, so the path follows the rotation.
        rb.velocity = myTransform.right * speed;
    }
    IEnumerator LifeTime(float time)
    {
        yield return new WaitForSeconds(time);
        rotatingSpeed = 0;
        SimplePool.Despawn(gameObject);
        yield return null;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(Tags.chicken) || other.CompareTag(Tags.Boss) || other.CompareTag(Tags.asteriod) || other.CompareTag(Tags.Enemy))
        {
            // Only the first enemy seen locks on; later entries are ignored while a target is
            // held.
            if (firsttrigger)
            {
                if (NoEnemyInRange)
                {
                    target = other.gameObject;
                    NoEnemyInRange = false;
                }
            }
        }
    }
    public void TriggerEnemy()
    {
        firsttrigger = false;
        SimplePool.Despawn(gameObject);
        SimplePool.Spawn(EffectExplore, myTransform.position, Quaternion.identity);
    }
}
