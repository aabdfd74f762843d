using System.Collections;
using UnityEngine;

/// <summary>
/// The shot of an EnemySpawnBullet enemy: an enemy shot that flies down along its rotation, so a fan
/// spreads. One that carries a miniBullet bursts into a ring of them after timeSplit seconds.
/// </summary>
public class BulletEnemySpecial : BulletEnemy
{
    public GameObject miniBullet;
    public float timeSplit = 1f;
    public int countMiniBullet = 6;

    protected override void OnEnable()
    {
        base.OnEnable();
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
}
