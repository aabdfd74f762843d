/*
 * Exposes a public parentBoss GameObject reference that is hidden from the Inspector.
 */
using UnityEngine;
using DG.Tweening;

public class BossPointManager : MonoBehaviour {
    [HideInInspector]
    public GameObject parentBoss;
}
