/*
 * Shakes this object's position with a coroutine that steps it toward random points around the
 * world origin, then snaps it back there with z kept. ShakeCamera takes duration and power from
 * the inspector; ShakeCameraImpactEffect takes them from its caller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public float shakeDuration,shakePower;
    public void ShakeCamera()
    {
        StartCoroutine(ThreadShakeCamera(shakeDuration,shakePower));
    }


    IEnumerator ThreadShakeCamera(float shakeDuration, float shakePower)
    {
        float vibrateDuration = shakeDuration;
        float vibratePower = shakePower;

        while (vibrateDuration > 0)
        {
            yield return null;
            // The coroutine resumes once per frame but subtracts the fixed step each time, so a
            // duration of 0.2 with fixedDeltaTime 0.02 lasts ten frames.
            vibrateDuration -= Time.fixedDeltaTime;

            Vector2 randomVibrate = Random.insideUnitCircle * vibratePower;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(randomVibrate.x, randomVibrate.y, transform.position.z), Time.fixedDeltaTime * 5f);
        }
        transform.position = new Vector3 (0,0,transform.position.z);
    }
    public void ShakeCameraImpactEffect(float shakeDuration, float shakePower)
    {
        StartCoroutine(ThreadShakeCamera(shakeDuration, shakePower));
    }
}
