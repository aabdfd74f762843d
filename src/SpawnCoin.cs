/*
 * Spawns amount coins at one position, each chosen at random from coins indices 0 to 2.
 */
using UnityEngine;

public class SpawnCoin : MonoBehaviour
{
    public GameObject[] coins; // 돈 프리팹

    public void _spawnCoin(int index, int amount, Vector3 _position) {

        for (int i = 0; i < amount; i++) {
            SimplePool.Spawn(coins[Random.Range(0,3)], _position, Quaternion.identity);
        }
    }
}
