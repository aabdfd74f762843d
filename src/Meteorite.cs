/*
 * Animates a pooled shooting-star sprite each time it is enabled. After a short delay it resets to
 * full opacity and near-zero scale, then tweens to a random nearby offset while growing. It then
 * fades to half alpha over its trail's time and despawns itself back to the pool. OnDisable kills
 * its tweens, so a reused instance carries none from its last flight.
 */
using DG.Tweening;
using UnityEngine;

public class Meteorite : MonoBehaviour
{
    private TrailRenderer _trail;
    private Color32 _transparent = new Color32(255, 255, 255, 128);
    private float Boundx, Boundy, timetrail, timefly, maxscale;
    private SpriteRenderer _sprite;

    private void Awake()
    {
        _sprite = GetComponent<SpriteRenderer>();
        _trail = GetComponent<TrailRenderer>();
        Boundy = Camera.main.orthographicSize;
        Boundx = Boundy * Camera.main.aspect;
        timetrail = _trail.time;

    }
    private void OnEnable()
    {
        StartCoroutine(StarFly());
    }
    System.Collections.IEnumerator StarFly()
    {
        yield return new WaitForSeconds(0.07f);
        _sprite.color = new Color32(255, 255, 255, 255);
        transform.localScale = new Vector3(0.01f, 0.01f, 1);
        maxscale = Random.Range(0.1f, 0.15f);
        // Random.Range with ints excludes the max, so the flight time is 0.7 to 1.0 s.
        timefly = Random.Range(7, 11) / 10f;
        // Each axis starts in −3.0 to 2.9 and is then pushed to a magnitude of 1 to 3; for
        // example, 0.4 becomes 1 and 0 becomes −1. So the star moves at least one unit on both
        // axes.
        Vector3 des = new Vector3((Random.Range(-30, 30) / 10f), (Random.Range(-30, 30) / 10f), 0);
        float setposx = des.x;
        if (des.x <= 0)
        {
            setposx = Mathf.Clamp(des.x, -3f, -1);
        }
        else
        {
            setposx = Mathf.Clamp(des.x, 1, 3f);
        }
        float setposy = des.y;
        if (des.y <= 0)
        {
            setposy = Mathf.Clamp(des.y, -3f, -1);
        }
        else
        {
            setposy = Mathf.Clamp(des.y, 1, 3f);
        }

        des = transform.position + new Vector3(setposx, setposy, 0);

        transform.DOMove(des, timefly).OnComplete(DoTransparent);
        transform.DOScale(new Vector3(maxscale, maxscale, 1), timefly);
        yield return null;
    }
    void DoTransparent()
    {
        _sprite.DOColor(_transparent, timetrail).OnComplete(DeSpawngameobject);
    }
    private void DeSpawngameobject()
    {
        SimplePool.Despawn(gameObject);
    }
    private void OnDisable()
    {
        transform.DOKill();
        _sprite.DOKill();
    }

}
