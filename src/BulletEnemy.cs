using UnityEngine;

/// <summary>
/// An ordinary enemy's shot: flies down along its rotation at a constant speed and is removed when
/// it hits the player, who reads Damage; the level's edges return it to the pool.
/// </summary>
public class BulletEnemy : MonoBehaviour
{
    public float speed = 3f;
    public float Damage = 10;
    protected Rigidbody2D _rigid;

    void Awake()
    {
        _rigid = GetComponent<Rigidbody2D>();
    }

    protected virtual void OnEnable()
    {
        // Set on every enable, since a pooled bullet skips Awake when reused.
        _rigid.velocity = -transform.up * speed;
    }

    void OnTriggerEnter2D(Collider2D _object)
    {
        if (_object.CompareTag(Tags.player))
        {
            SimplePool.Despawn(gameObject);
        }
    }
}
