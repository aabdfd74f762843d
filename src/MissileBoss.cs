/*
 * Sends a pooled missile along a curved path that ends at the player's position. The path starts
 * from the waypoints of an attached DOTweenPath and is mirrored for right-side missiles. The code
 * then adds intermediate points toward the player and a point well past them. The missile is
 * despawned when the 3 s tween completes, or earlier on touching the player, which also deals
 * Damage.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;

public class MissileBoss : MonoBehaviour
{
    private List<Vector3> waypoints = new List<Vector3>();
    public bool missileLeft;
    public GameObject explosionEffect;
    float Damage = 30;
    void Start()
    {
    }
    void OnDisable()
    {
        // Kills the running path tween so a despawned pooled object is not moved further.
        transform.DOKill();
    }
    public void startMove()
    {
        // Cleared because startMove runs again each time a pooled missile is reused.
        waypoints.Clear();
        DOTweenPath path = GetComponent<DOTweenPath>();
        for (int i = 0; i < path.wps.Count; i++)
        {
            waypoints.Add(path.wps[i]);
        }
        Vector3 playerPosition = GameObject.FindWithTag(Tags.player).transform.position;
        if (missileLeft)
        {
            for (int i = 0; i < waypoints.Count; i++)
            {
                waypoints[i] = waypoints[i] + transform.position;
            }
        }
        else
        {
            for (int i = 0; i < waypoints.Count; i++)
            {
                // Right-side missiles mirror the offsets in x before moving them to the current
                // position.
                waypoints[i] = new Vector3(-waypoints[i].x, waypoints[i].y, 0) + transform.position;
            }
        }
        waypoints.Add((playerPosition + waypoints[waypoints.Count - 1]) * 0.5f);
        waypoints.Insert(waypoints.Count - 1, (waypoints[waypoints.Count - 2] + waypoints[waypoints.Count - 1]) * 0.5f);
        waypoints.Add((playerPosition + waypoints[waypoints.Count - 1]) * 0.5f);
        waypoints.Add(playerPosition);
        waypoints.Add(playerPosition + (waypoints[waypoints.Count - 1] - waypoints[waypoints.Count - 2]) * 4f);
        // The curve starts from where the missile currently is.
        waypoints.Insert(0, transform.position);

        transform.DOPath(waypoints.ToArray(), 3, PathType.CatmullRom, PathMode.Full3D, 10).SetLookAt(0, Vector3.left).SetEase(Ease.Linear).OnComplete(DeSpawngameobject);

    }
    void DeSpawngameobject()
    {
        SimplePool.Despawn(gameObject);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag(Tags.player))
        {
            SoundManager.Play(Tags.audio_explosionenemy);
            SimplePool.Spawn(explosionEffect, transform.position, Quaternion.identity);
            SimplePool.Despawn(gameObject);
            other.GetComponent<Player>().DecreaseDamage(Damage);
        }
    }
}
