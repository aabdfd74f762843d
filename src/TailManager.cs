using UnityEngine;

/// <summary>
/// Boss 4's tail: fires a volley from its fire points, and opens and closes while the boss's
/// children come out of it.
/// </summary>
public class TailManager : MonoBehaviour
{
    public Animator _tailAnimator;
    public GameObject prefab_bullet;
    public Transform[] firePoints;

    /// <summary>
    /// One bullet from each fire point, along the point's rotation.
    /// </summary>
    public void tailFire()
    {
        _tailAnimator.Play("fire", 0, 0);
        SoundManager.instance.PlayEnemyShot3();
        for (int i = 0; i < firePoints.Length; i++)
        {
            SimplePool.Spawn(prefab_bullet, firePoints[i].position, firePoints[i].rotation);
        }
    }

    public void tailOpen()
    {
        _tailAnimator.Play("open", 0, 0);
    }

    public void tailClose()
    {
        _tailAnimator.Play("close", 0, 0);
    }
}
