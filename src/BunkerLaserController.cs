/*
 * Runs a randomly angled laser attack. OnEnable turns the fire point to a whole-degree angle from
 * 0 to 179, hides all lasers and guide lines, and starts a loop. Each pass of the loop shows the
 * guide lines with signal particles as a warning, then swaps them for the lasers, then stops the
 * particles and hides the lasers, with random 1.5 to 3 s waits between steps.
 */
using UnityEngine;
using System.Collections;

public class BunkerLaserController : MonoBehaviour
{
	private Transform m_transform;
	public GameObject[] LaserLines;
	public ParticleSystem signalParts;
	private ParticleSystem signalPartChilds;
	public GameObject[] orientLines;
	public Transform FirePointBunker;

	void Awake()
	{
		m_transform = transform;
		signalPartChilds = signalParts.transform.GetChild (0).GetComponent<ParticleSystem> ();
	}

	void OnEnable()
	{
		FirePointBunker.rotation = Quaternion.Euler (0, 0, Random.Range (0, 180));
		StartCoroutine (activeLaser ());

		for (int a = 0; a < LaserLines.Length; a++) 
		{
			LaserLines [a].SetActive (false);
			orientLines [a].SetActive (false);
		}
	}


	IEnumerator activeLaser()
	{
		WaitForSeconds delay = new WaitForSeconds (2);
		WaitForSeconds delay1 = new WaitForSeconds (1.5f);
		// orientLines is indexed with the same count, so it must be at least as long as
		// LaserLines.
		int count = LaserLines.Length;

		yield return new WaitForSeconds(Random.Range(1.5f, 3));
		while (true) 
		{
			signalParts.Play ();
			signalPartChilds.Play ();

			for (int a = 0; a < count; a++) 
			{
				orientLines [a].SetActive (true);
			}
			yield return new WaitForSeconds(Random.Range(1.5f, 3));
			SoundManager.instance.PlayEnemyImpactLaser ();
			for (int a = 0; a < count; a++) 
			{
				LaserLines [a].SetActive (true);
				orientLines [a].SetActive (false);
			}
			yield return new WaitForSeconds(Random.Range(1.5f, 3));

			for (int a = 0; a < count; a++) 
			{
				signalParts.Stop ();
				signalPartChilds.Stop ();
			}

			for (int a = 0; a < count; a++) 
			{
				LaserLines [a].SetActive (false);
			}
			yield return new WaitForSeconds(Random.Range(1.5f, 3));
		}
	}
}
