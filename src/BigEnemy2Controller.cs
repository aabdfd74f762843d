/*
 * While enabled, tells the first two antenna entries to start firing every 3 seconds; disabling
 * stops the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BigEnemy2Controller : MonoBehaviour
{
    /// <summary>
    /// Needs at least two entries, since only indices 0 and 1 are used.
    /// </summary>
    public RandomBoneRotate[] _Antenna;

    private void OnEnable() {
        StartCoroutine( shoot() );
    }

    private void OnDisable() {
        StopAllCoroutines();
    }

    IEnumerator shoot() {
        WaitForSeconds delay = new WaitForSeconds( 3f );

        while ( true ) {
            _Antenna[0].StartFire();
            _Antenna[1].StartFire();

            yield return delay;
        }
    }


}
