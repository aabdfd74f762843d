using System.Collections;
using UnityEngine;

/// <summary>
/// The pet of ships 1 and 2: keeps its place beside the ship and shoots while enabled.
/// </summary>
public class Pet1Controller : MonoBehaviour
{
    public GameObject bulletprefab;
    public Vector3 MarginPlayer = new Vector3(-1f, -0.5f, 0);
    public float interval = 0.3f;
    public float moveSpeed = 10f;
    private Transform spaceship;

    void Awake()
    {
        spaceship = GameObject.FindWithTag(Tags.player).transform;
    }

    void OnEnable()
    {
        StartCoroutine(threadShoot());
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, spaceship.position + MarginPlayer, moveSpeed * Time.deltaTime);
    }

    /// <summary>
    /// The pet stays beside the ship but fires no more until it is enabled again.
    /// </summary>
    public void StopShoot()
    {
        StopAllCoroutines();
    }

    IEnumerator threadShoot()
    {
        WaitForSeconds delay = new WaitForSeconds(interval);
        while (true)
        {
            yield return delay;
            SimplePool.Spawn(bulletprefab, transform.position, Quaternion.identity);
        }
    }
}
