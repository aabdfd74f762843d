using UnityEngine;

/// <summary>
/// The sprite list is only filled in the inspector.
/// </summary>
public class ChangeColorShip : MonoBehaviour {
    public Sprite[] ListColors = new Sprite[2];
    void Awake () { }
    // Use this for initialization
    void Start () {

    }
}
