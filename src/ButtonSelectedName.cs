/*
 * Attaches one public integer field, name, to its GameObject, editable in the Inspector.
 */
using DG.Tweening;
using UnityEngine;

public class ButtonSelectedName : MonoBehaviour {
    public int name;
}
