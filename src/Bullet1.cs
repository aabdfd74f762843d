/*
 * Moves a pooled 2D bullet along its up direction at Speed, and on its first trigger contact with
 * a chicken, enemy or boss it spawns an explosion effect and returns itself to the pool. Enemy and
 * boss hits also apply Damage through their health components. OnDisable cancels any pending
 * Invoke calls, such as a timed LifeTime despawn.
 */
using UnityEngine;

public class Bullet1 : MonoBehaviour
{
    [HideInInspector]
    public int Damage = 20;
    private Rigidbody2D _rigibody;
    private bool firsttrigger;
    public GameObject EffectExplore;
    public float Speed;
    /// <summary>
    /// Added to the selected ship's BasePower, e.g. 20 + 5 gives 25 damage.
    /// </summary>
    public int levelBonus;
    private Transform m_transform;
    private void Awake()
    {
        m_transform = transform;
        // Keeps pooled bullets alive across scene loads.
        DontDestroyOnLoad(gameObject);
        _rigibody = GetComponent<Rigidbody2D>();
        _rigibody.velocity = m_transform.up * Speed;       
    }
    private void Start()
    {
        _rigibody.velocity = m_transform.up * Speed;
    }
    void OnEnable()
    {
        // Pooled bullets are reused, so the damage (for the ship selected now), the single-hit
        // flag and the velocity are reset on every activation.
        Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower + levelBonus;
        firsttrigger = true;
        _rigibody.velocity = m_transform.up*Speed;
    }  
    void OnDisable()
    {
        CancelInvoke();
    }

    void LifeTime()
    {
        SimplePool.Despawn(gameObject);
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Chicken hits deal no damage and only show the effect.
        if (other.CompareTag(Tags.chicken) && firsttrigger)
        {
            // Cleared before despawning, so further overlaps before deactivation cannot hit again.
            firsttrigger = false;
            SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);   
            SimplePool.Despawn(gameObject);       
        }
        else if(other.CompareTag(Tags.Enemy) && firsttrigger)
        {
            firsttrigger = false;
            MediumEnemyManager enemy = other.GetComponent<MediumEnemyManager>();
            enemy.DecreaseHealth(Damage);
            SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);
            SimplePool.Despawn(gameObject);
        }
        else if(other.CompareTag(Tags.Boss) && firsttrigger)
        {
            firsttrigger = false;
            HealthBossManager boss = other.GetComponent<HealthBossManager>();
            boss.DecreaseHealthBoss(Damage);
            SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);
            SimplePool.Despawn(gameObject);
        }

}
}
