using DG.Tweening;
using UnityEngine;

/// <summary>
/// Clears leftover pooled enemies, coins and bullets once when the scene starts.
/// </summary>
public class CollectObjectPool : MonoBehaviour {
    void Start () {
        CollectGameobject ();
    }

    void CollectGameobject () {
        GameObject[] listchicken = GameObject.FindGameObjectsWithTag (Tags.chicken);
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
        listchicken = GameObject.FindGameObjectsWithTag (Tags.coin);
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
        listchicken = GameObject.FindGameObjectsWithTag (Tags.bullet_player);
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
        listchicken = GameObject.FindGameObjectsWithTag (Tags.bullet_ice_player);
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
        listchicken = GameObject.FindGameObjectsWithTag (Tags.bullet_sin_player);
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
        listchicken = GameObject.FindGameObjectsWithTag (Tags.laser_player);
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
        listchicken = GameObject.FindGameObjectsWithTag (Tags.bulletenemy);
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
        // This tag is a string literal, unlike the others.
        listchicken = GameObject.FindGameObjectsWithTag ("explorebullet");
        for (int i = 0; i < listchicken.Length; i++) {
            SimplePool.Despawn (listchicken[i]);
        }
    }
}
