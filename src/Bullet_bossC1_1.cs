/*
 * Boss bullet that moves in a straight line against its local up axis. When it touches the player,
 * it spawns an explosion effect and returns itself to the pool.
 */
using UnityEngine;

public class Bullet_bossC1_1 : MonoBehaviour
{
    // rigidbody
    private Rigidbody2D _rigid;
    private Transform m_transform;


    public GameObject EffectExplosion;

    // 속도
    public int speed = -3;

    // 대미지
    public float Damage = 10;



    private void Awake() {

        _rigid = GetComponent<Rigidbody2D>();

        m_transform = transform;
        _rigid.velocity = m_transform.up * speed;
    }

    private void OnEnable() {

        // Each enable from the pool sets the velocity again from the current facing. Speed -3
        // moves the bullet 3 units per second against its up axis.
        _rigid.velocity = m_transform.up * speed;

        // Above level 24, damage rises to 45.
        if (LevelManager.SelectedLevel>24) {
            Damage = 45;
        }
    }

    private void Start() {
        _rigid.velocity = m_transform.up * speed;
    }

    private void OnTriggerEnter2D(Collider2D _object) {
        if (_object.CompareTag(Tags.player)) {

            // startExplosion animation
            SimplePool.Spawn(EffectExplosion, m_transform.position, Quaternion.identity);

            // despawn
            SimplePool.Despawn(gameObject);

        }
    }

    
}
