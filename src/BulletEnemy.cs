using UnityEngine;

/// <summary>
/// An ordinary enemy's shot: flies down along its rotation at a constant speed and is removed when
/// it hits the player, who reads Damage, or leaves the screen.
/// </summary>
public class BulletEnemy : MonoBehaviour
{
    public float speed = 3f;
    public float Damage = 10;
    private Rigidbody2D _rigid;
    private Camera main_camera;

    void Awake()
    {
        _rigid = GetComponent<Rigidbody2D>();
        main_camera = Camera.main;
    }

    void OnEnable()
    {
        // Set on every enable, since a pooled bullet skips Awake when reused.
        _rigid.velocity = -transform.up * speed;
    }

    void Update()
    {
        Vector3 _viewport = main_camera.WorldToViewportPoint(transform.position);
        if (_viewport.y < -0.1f || _viewport.y > 1.1f || _viewport.x < -0.1f || _viewport.x > 1.1f)
        {
            SimplePool.Despawn(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D _object)
    {
        if (_object.CompareTag(Tags.player))
        {
            SimplePool.Despawn(gameObject);
        }
    }
}
