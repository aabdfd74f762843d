/*
 * A projectile flies up, grows, and for 1.5 seconds spawns up to four PlasmaRay children, each
 * locked onto a tagged target that enters its trigger. The ball and its rays share listPlasmaRay:
 * rays are added here, and PlasmaRay.StopAttackEnemy removes itself. The type codes passed to rays
 * (1 chicken, 2 Enemy, 3 BossPoint) match the branches in PlasmaRay.AttackEnemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlasmaBall : MonoBehaviour
{
    public GameObject plasmaRayPrefabs;
    private Rigidbody2D _rigibody;
    public float maxScale;

    public List<GameObject> listPlasmaRay = new List<GameObject>();

    private void Awake()
    {
        if(_rigibody == null)
        {
            _rigibody = GetComponent<Rigidbody2D>();
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable()
    {
        // Velocity, scale and lifetime are all set in OnEnable, so they run again each time the
        // object is enabled.
        _rigibody.velocity = transform.up * 6.2f;
        transform.localScale = new Vector3(0.1f,0.1f,1f);
        // Grows from 0.1 to maxScale over 0.4 seconds.
        transform.DOScale(new Vector3(maxScale, maxScale, 1f), 0.4f);

        StartCoroutine(lifeTime(1.5f));
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnTriggerEnter2D(Collider2D _other)
    {
        if (_other.CompareTag(Tags.chicken) || _other.CompareTag(Tags.BossPoint) || _other.CompareTag(Tags.Enemy))
        {
            if (_other.gameObject.activeSelf)
            {
                // At most four rays at once; a fifth target gets none until a ray is removed.
                if(listPlasmaRay.Count >= 4)
                {
                    return;
                }

                // Each ray starts within 0.1 units of the ball's center on each axis.
                GameObject newPlasmaRay = SimplePool.Spawn(plasmaRayPrefabs, new Vector2(Random.Range(-0.1f,0.1f) + this.transform.position.x, Random.Range(-0.1f, 0.1f) + this.transform.position.y), Quaternion.identity);
                // Parented to the ball so the ray moves with it.
                newPlasmaRay.transform.parent = this.transform;
                newPlasmaRay.GetComponent<PlasmaRay>().TargetEnemy = _other.gameObject;
                newPlasmaRay.GetComponent<PlasmaRay>()._plasmaBallClass = this;

                if(_other.CompareTag(Tags.chicken))
                {
                    newPlasmaRay.GetComponent<PlasmaRay>().StartAttackEnemy(_other.gameObject, 1);
                }
                if (_other.CompareTag(Tags.Enemy))
                {
                    newPlasmaRay.GetComponent<PlasmaRay>().StartAttackEnemy(_other.gameObject, 2);
                }
                if (_other.CompareTag(Tags.BossPoint))
                {
                    newPlasmaRay.GetComponent<PlasmaRay>().StartAttackEnemy(_other.gameObject, 3);
                }

                listPlasmaRay.Add(newPlasmaRay);
            }
        }
    }

    /// <summary>
    /// When a target leaves the trigger, every ray aimed at it is stopped.
    /// </summary>
    private void OnTriggerExit2D(Collider2D _other)
    {
        if (_other.CompareTag(Tags.chicken) || _other.CompareTag(Tags.BossPoint) || _other.CompareTag(Tags.Enemy))
        {
            if (_other.gameObject.activeSelf)
            {
                for (int i = 0; i < listPlasmaRay.Count; i++)
                {
                    if(listPlasmaRay[i].GetComponent<PlasmaRay>().TargetEnemy == _other.gameObject)
                    {
                        listPlasmaRay[i].GetComponent<PlasmaRay>().StopAttackEnemy();
                    }
                }
            }
        }
    }

    IEnumerator lifeTime(float timelife)
    {
        yield return new WaitForSeconds(timelife);

        // Stops the scale tween before the object is handed back.
        transform.DOKill();
        // Rays are despawned directly, not through StopAttackEnemy, which would remove them from
        // this list while it is being walked.
        for (int i = 0; i < listPlasmaRay.Count; i++)
        {
            SimplePool.Despawn(listPlasmaRay[i]);
        }
        listPlasmaRay.Clear();
        SimplePool.Despawn(this.gameObject);
    }
}
