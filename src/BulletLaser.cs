/*
 * A pooled laser bolt moves along its up axis; on hitting a chicken or boss, or an enemy on its
 * first trigger, it spawns an explosion and despawns, and on a Respawn-tagged object it despawns
 * quietly.
 */
using UnityEngine;
public class BulletLaser : MonoBehaviour
{
    private Rigidbody2D _rigid;
    public int speed = 6;
    public int Damage = 1;
    public GameObject prefab_explosion;
    public int levelBonus;
    bool firstTrigger;

    void Awake()
    {
        _rigid = GetComponent<Rigidbody2D>();
        // Set once per instance, so a pooled bolt keeps the value from its creation; BasePower 15
        // and levelBonus 2 give Damage 7.
        Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower - 10 + levelBonus;

    }
    void OnEnable()
    {
        _rigid.velocity = transform.up * speed * Time.timeScale;
        // Reset on each reuse so a pooled bolt can react again.
        firstTrigger = true;
    }

    void Start()
    {

    }
    void InActive()
    {
        SimplePool.Despawn(this.gameObject);
    }
    void OnTriggerEnter2D(Collider2D _object)
    {
        if (_object.CompareTag(Tags.chicken)
            || _object.CompareTag(Tags.Boss)
            || (_object.CompareTag(Tags.Enemy) && firstTrigger))
        {
            firstTrigger = false;
            if (PlayerWeapon_Laser.m_list.Contains(gameObject))
            {
                var index = PlayerWeapon_Laser.m_list.LastIndexOf(gameObject);
                // Removes this bolt and every entry after it from the shared list.
                PlayerWeapon_Laser.m_list.RemoveRange(index, PlayerWeapon_Laser.m_list.Count - index);
            }
            SimplePool.Spawn(prefab_explosion, transform.position, Quaternion.identity);
            SimplePool.Despawn(this.gameObject);
            return;
        }

        if (_object.CompareTag("Respawn") && firstTrigger)
        {
            firstTrigger = false;
            if (PlayerWeapon_Laser.m_list.Contains(gameObject))
            {
                var index = PlayerWeapon_Laser.m_list.LastIndexOf(gameObject);
                PlayerWeapon_Laser.m_list.RemoveRange(index, PlayerWeapon_Laser.m_list.Count - index);
            }
            SimplePool.Despawn(this.gameObject);
            return;
        }

    }
}
