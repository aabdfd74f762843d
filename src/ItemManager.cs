/*
 * Sets which kind of pickup an item is and, on every enable, moves its 2D body along its local
 * down direction at a fixed speed.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public enum ItemType
    {
        weapon1, weapon2, weapon3, weapon4, weapon5,
        weaponrocket, weaponwave, weapomthunder, weaponBurst,
        upgrade,
        health,supperpower
    }

    public ItemType TypeOfItem;
    private Rigidbody2D _rigibody;
    void Awake()
    {
        // Cached in Awake, which Unity runs before OnEnable, so the body exists when the velocity
        // is set.
        _rigibody = GetComponent<Rigidbody2D>();
    }
    // Use this for initialization
    void OnEnable()
    {
        //Move this item 
        _rigibody.velocity = -transform.up * 1.9f;
    }


}
