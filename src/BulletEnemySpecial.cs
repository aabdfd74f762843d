using System.Collections;
using UnityEngine;

/// <summary>
/// The shot of an EnemySpawnBullet enemy: flies down along its rotation, so a fan spreads, and is
/// removed when it hits the player, who reads Damage; the level's edges return it to the pool. One
/// that carries a miniBullet bursts into a ring of them after timeSplit seconds.
/// </summary>
public class BulletEnemySpecial : MonoBehaviour
{
    public float speed = 3f;
    public float Damage = 10;
    public GameObject miniBullet;
    public float timeSplit = 1f;
    public int countMiniBullet = 6;
    private Rigidbody2D _rigid;

    void Awake()
    {
        _rigid = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        _rigid.velocity = -transform.up * speed;
        if (miniBullet != null)
        {
            StartCoroutine(threadSplit());
        }
    }

    IEnumerator threadSplit()
    {
        yield return new WaitForSeconds(timeSplit);
        for (int i = 0; i < countMiniBullet; i++)
        {
            SimplePool.Spawn(miniBullet, transform.position, Quaternion.Euler(0, 0, 360f * i / countMiniBullet));
        }
        SimplePool.Despawn(gameObject);
    }

    void OnTriggerEnter2D(Collider2D _object)
    {
        if (_object.CompareTag(Tags.player))
        {
            SimplePool.Despawn(gameObject);
        }
    }
}
