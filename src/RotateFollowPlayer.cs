/*
 * Each frame, turns the object about z so its local up points away from the player, who is found
 * once by tag in Start.
 */
using UnityEngine;
using System.Collections;

public class RotateFollowPlayer : MonoBehaviour
{
	private Transform m_transform;
	private Transform transform_player;
	private Vector3 angle2bullet = Vector3.zero, _angle2bullet  = Vector3.zero;


	void Awake()
	{
		m_transform = transform;
	}

	// Use this for initialization
	void Start () 
	{
		transform_player = GameObject.FindGameObjectWithTag(Tags.player).transform;
		StartCoroutine (threadRotation());
	}

	IEnumerator threadRotation()
	{
		while(true)
		{
			Vector3 angle2point = m_transform.position - transform_player.position;
			angle2point.Normalize();
			// For example, a player directly below gives direction (0,1), so Atan2 gives 90 and
			// minus 90 gives 0, leaving local up already pointing away.
			angle2bullet = new Vector3(0, 0, Mathf.Atan2(angle2point.y, angle2point.x) * Mathf.Rad2Deg - 90);
			m_transform.rotation = Quaternion.Euler (angle2bullet);
			yield return null;
		}
	}
}
