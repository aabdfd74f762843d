using UnityEngine;

public class RotateAroundPoint : MonoBehaviour
{
    public float speedRotate;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Turns speedRotate degrees every frame, not per second, around the parent's position.
        transform.RotateAround(transform.parent.position, new Vector3 (0f,0f,1f), speedRotate);
    } 
} 
