/*
 * Tracks a boss's health on a UI slider and, at Awake, links each listed boss point back to this
 * boss. Player rocket or laser triggers lower the health, and each decrease calls DecreaseHealth
 * on every script of this GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthBossManager : MonoBehaviour
{
    public int Health;
    public UnityEngine.UI.Slider healthBar;
    public List<GameObject> listbosspoint;
    private void Awake()
    {
        // The starting Health becomes the slider's maximum, so the bar starts full.
        healthBar.maxValue = Health;
        healthBar.value = Health;
        if (listbosspoint != null)
        {
            for (var i = 0; i < listbosspoint.Count; i++)
            {
                listbosspoint[i].GetComponent<BossPointManager>().parentBoss = this.gameObject;
            }
        }
    }
    public void DecreaseHealthBoss(int damage)
    {
        // Health is not clamped here, so 30 damage against 20 health leaves -10.
        Health -= damage;
        healthBar.value = Health;
        this.SendMessage("DecreaseHealth");
    }
    private void OnTriggerEnter2D(Collider2D _object)
    {
        if (_object.CompareTag(Tags.rocket_player))
        {
            var rocket = _object.GetComponent<Missile>();
            DecreaseHealthBoss(rocket.Damage);
            // The rocket hears of the hit only after its damage is applied.
            rocket.TriggerEnemy();
        }
        if (_object.CompareTag(Tags.laser_player))
        {
            DecreaseHealthBoss(_object.gameObject.GetComponent<BulletLaser>().Damage);
        }
    }
    public void DestroyBossPoint()
    {
        for (var i = 0; i < listbosspoint.Count; i++)
        {
            Destroy(listbosspoint[i]);
        }
    }
}
