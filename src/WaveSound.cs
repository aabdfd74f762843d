/*
 * A pooled projectile that moves along its own up axis at Speed. It despawns itself 0.8 seconds
 * after each spawn and damages only the first chicken it touches per spawn, spawning an explosion
 * effect slightly above itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveSound : MonoBehaviour {

    private Rigidbody2D _rigibody;
    public int Damage = 20;
    private bool firsttrigger;
    public GameObject EffectExplore;
    public float Speed;

    void Awake()
    {
        _rigibody = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
        firsttrigger = true;
        // Flag, timer and velocity are reset in OnEnable because pooled objects are reused.
        // WaitForSeconds uses scaled time, so the countdown stops while timeScale is 0.
        StartCoroutine(LifeTime(0.8f));
        _rigibody.velocity = transform.up* Speed;
    }


    IEnumerator LifeTime(float time)
    {
        yield return new WaitForSeconds(time);
        SimplePool.Despawn(gameObject);
        yield return null;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == Tags.chicken && firsttrigger)
        {
            firsttrigger = false;
            other.gameObject.GetComponent<Enemy>().DecreaseHealth(Damage);
            SimplePool.Spawn(EffectExplore, transform.position + new Vector3(0, 0.3f, 0), Quaternion.identity);
        }
    }
}
