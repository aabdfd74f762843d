/*
 * A bomb's trigger area sends enemy bullets and asteroids it touches back to the pool and deals
 * damage to chickens.
 */
using UnityEngine;
using DG.Tweening;

public class ActiveNuclearBom : MonoBehaviour
{
    public SpecialItemManager _specialItemManager;
    void OnEnable()
    {

    }
    void InActive()
    {
        gameObject.SetActive(false);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(Tags.bulletenemy) || other.CompareTag(Tags.bulletenemy2) ||  other.CompareTag(Tags.asteriod))
        {
            SimplePool.Despawn(other.gameObject);
        }
        if (other.CompareTag(Tags.chicken))
        {
            // Damage is read on each hit, so a changed upgrade applies at once, and
            // BombCurrentUpgrade must be a valid BombUpgrade index.
            var damage = _specialItemManager.BombUpgrade[_specialItemManager.BombCurrentUpgrade].damage;
            other.GetComponent<Enemy>().DecreaseHealth(damage);
        }

    }
}
