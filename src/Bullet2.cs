/*
 * Pooled bullet that, each time it is enabled, grows from zero to its prefab scale, waits 0.1
 * seconds, then flies along its up axis and damages chickens, enemies or bosses it touches,
 * spawning an explosion effect on each hit. Disabling stops its tween and coroutine.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Bullet2 : MonoBehaviour
{
  private Rigidbody2D _rigibody;
  private bool firsttrigger;

  public GameObject EffectExplore;
  public float Speed;
  public int levelBonus;
  private Transform m_transform;
  private int totaltrigger;
  [HideInInspector]
  public int Damage = 20;
  private Vector3 endValue;
  void Awake()
  {
    m_transform = transform;
    // Cached before OnEnable shrinks the scale to zero; reading localScale later would give zero
    // as the tween target.
    endValue = m_transform.localScale;
    DontDestroyOnLoad(gameObject);
    _rigibody = GetComponent<Rigidbody2D>();
  }
 private void OnEnable()
  {
    // Set on every reuse, so a bullet kept from an earlier level hits with the ship selected now.
    Damage = ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower + levelBonus;
    // Hit counter, checked before each decrement, so hits land at 3, 2, 1 and 0.
    totaltrigger = 3;
    firsttrigger = true;
    m_transform.localScale = Vector3.zero;
    m_transform.DOScale(endValue, 0.35f);
    StartCoroutine(setVelccity());
  }
  IEnumerator setVelccity()
  {
    // The velocity is set while the 0.35 second scale-up is still running.
    yield return new WaitForSeconds(.1f);
    _rigibody.velocity = m_transform.up * Speed;



  }
  private void OnDisable()
  {
    // Stops the scale tween and the pending velocity coroutine so a despawned bullet doesn't
    // resume them while pooled.
    m_transform.DOKill();
    m_transform.localScale = Vector3.zero;
    StopAllCoroutines();
  }
  private void LifeTime()
  {
    SimplePool.Despawn(this.gameObject);
  }
  private void OnTriggerEnter2D(Collider2D other)
  {
    if (other.CompareTag(Tags.chicken) && totaltrigger >= 0)
    {
      totaltrigger--;
      firsttrigger = false;
      other.GetComponent<Enemy>().DecreaseHealth(Damage);
      SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);

    }
    else if (other.CompareTag(Tags.Enemy) && totaltrigger >= 0)
    {
      totaltrigger--;
      firsttrigger = false;
      var enemy = other.GetComponent<MediumEnemyManager>();
      enemy.DecreaseHealth(Damage);
      SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);
    }
    else if (other.CompareTag(Tags.Boss) && totaltrigger >= 0)
    {
      totaltrigger--;
      firsttrigger = false;
      var boss = other.GetComponent<HealthBossManager>();
      boss.DecreaseHealthBoss(Damage);
      SimplePool.Spawn(EffectExplore, m_transform.position, Quaternion.identity);
    }
  }

}
