/*
 * While the object is enabled, fires bullets from the shoot effect's position in a repeating
 * pattern of three three-shot volleys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigEnemy1Controller : MonoBehaviour
{
    public GameObject bullet;
    public ParticleSystem PartShootEffect;

    private void OnEnable() {
        StartCoroutine( shoot() );
    }

    IEnumerator shoot() {
        // Built once, so every shot reuses the same wait object.
        WaitForSeconds delay = new WaitForSeconds( 0.65f );

        // Initial pause before the first volley after each enable.
        yield return new WaitForSeconds( 2f );

        int shotsPerVolley = 3;
        // One cycle takes 9 × 0.65 + 1 + 1 + 2.5 = 10.35 seconds, because each shot is followed by
        // the 0.65 s delay.
        while ( true ) {

            for ( int i = 0; i < shotsPerVolley; i++ ) {
                SpawnBullet();
                yield return delay;
            }

            yield return new WaitForSeconds( 1f );

            for ( int i = 0; i < shotsPerVolley; i++ ) {
                SpawnBullet();
                yield return delay;
            }
            
            yield return new WaitForSeconds( 1f );

            for ( int i = 0; i < shotsPerVolley; i++ ) {
                SpawnBullet();
                yield return delay;
            }

            yield return new WaitForSeconds( 2.5f );
        }
    }

    void SpawnBullet() {
        PartShootEffect.Play();
        SoundManager.instance.PlayEnemyShot1();
        // Bullets come from SimplePool, rotated 90 degrees about Z.
        SimplePool.Spawn( bullet, PartShootEffect.transform.position, Quaternion.Euler( 0f, 0f, 90f ) );
    }

}
