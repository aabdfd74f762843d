/*
 * Spins 5 degrees about z each frame, so speed follows frame rate.
 */
using UnityEngine;

public class bullet_bunker_f2_rotate : MonoBehaviour
{
	void Update()
	{
		transform.Rotate (0, 0, 5);
	}
}
