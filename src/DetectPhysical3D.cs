/*
 * Calls DecreaseDamage(20) on the parent's Player each time a trigger collider tagged
 * Tags.asteriod enters.
 */
using UnityEngine;

public class DetectPhysical3D : MonoBehaviour {
    private Player _playerController;
	// Use this for initialization
	void Start () {
        _playerController = transform.parent.GetComponent<Player>();
	}
	
	void OnTriggerEnter (Collider _collider) {
	    if(_collider.CompareTag(Tags.asteriod))
        {
            _playerController.DecreaseDamage(20);
        }
	}
}
