/*
 * Serializable holder of six weapon GameObject references, so Unity can show and save them as one
 * field.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;

[Serializable]
public class AllWeapons
{
    public GameObject Default;
    public GameObject Ice;
    public GameObject Laser;
    public GameObject Green;
    public GameObject Cyan;
    public GameObject Lightning;
}
