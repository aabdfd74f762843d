using UnityEngine;

public class EggRotate : MonoBehaviour {
    private Vector3 deltaRotate;
    // Use this for initialization
    void Start () {

    }

    void OnEnable () {
        // Picks a per-frame spin of 1.0 to 4.9 degrees each time the object is enabled.
        deltaRotate = new Vector3 (0, 0, Random.Range (10, 50) / 10f);
    }

    // Update is called once per frame
    void Update () {
        // The spin runs per frame, not per second, so faster frame rates spin it faster.
        transform.Rotate (deltaRotate, Space.Self);
    }
}
