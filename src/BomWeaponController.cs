using System.Collections;
using UnityEngine;

/// <summary>
/// Boss 6's bomb launcher. SpawnBom(count, rounds) throws rounds of count bombs in a ring around
/// it, one round every delayRound seconds, and returns at once.
/// </summary>
public class BomWeaponController : MonoBehaviour
{
    public GameObject prefab_bom;
    public float delayRound = 1f;

    public void SpawnBom(int count, int rounds)
    {
        StartCoroutine(threadSpawnBom(count, rounds));
    }

    IEnumerator threadSpawnBom(int count, int rounds)
    {
        for (int r = 0; r < rounds; r++)
        {
            SoundManager.instance.PlayEnemyShot3();
            // Each round is turned by half a step, so the second ring fills the first one's gaps.
            for (int i = 0; i < count; i++)
            {
                SimplePool.Spawn(prefab_bom, transform.position, Quaternion.Euler(0, 0, 360f * (i + 0.5f * r) / count));
            }
            yield return new WaitForSeconds(delayRound);
        }
    }
}
