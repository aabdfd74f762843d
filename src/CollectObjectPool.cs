/*
 * When it starts, finds every active object carrying each of eight tags (chickens, coins, player
 * and enemy projectiles, lasers, and "explorebullet") and returns each one to SimplePool. Each tag
 * gets its own search and despawn loop. Objects that are inactive at that moment are not found.
 */
using DG.Tweening;
using UnityEngine;

public class CollectObjectPool : MonoBehaviour {
    void Start () {
        CollectGameobject ();
    }

    void CollectGameobject () {
        GameObject[] objs = GameObject.FindGameObjectsWithTag (Tags.chicken);
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
        objs = GameObject.FindGameObjectsWithTag (Tags.coin);
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
        objs = GameObject.FindGameObjectsWithTag (Tags.bullet_player);
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
        objs = GameObject.FindGameObjectsWithTag (Tags.bullet_ice_player);
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
        objs = GameObject.FindGameObjectsWithTag (Tags.bullet_sin_player);
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
        objs = GameObject.FindGameObjectsWithTag (Tags.laser_player);
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
        objs = GameObject.FindGameObjectsWithTag (Tags.bulletenemy);
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
        // This tag is written as a literal string rather than taken from Tags.
        objs = GameObject.FindGameObjectsWithTag ("explorebullet");
        for (int i = 0; i < objs.Length; i++) {
            SimplePool.Despawn (objs[i]);
        }
    }
}
