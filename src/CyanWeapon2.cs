/*
 * Fires fan-shaped volleys of pooled bullets from the weapon's position while enabled, using the
 * same loop as CyanWeapon. A coroutine started in OnEnable spawns a shot sound and the pattern for
 * Player.StatusUpdate, then waits the ship-based interval; under Player.bSupperPower it fires
 * value 9 every 0.05 s instead. Unlike CyanWeapon, the patterns offset bullets sideways and tilt
 * them about the z axis, so the volley spreads on its own. OnDisable stops the loop, and enabling
 * again rereads the interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CyanWeapon2 : MonoBehaviour{
    public GameObject _audioShoot;
    /// <summary>
    /// The patterns index entries 0, 1 and 2, so Update6 and later need at least two or three
    /// prefabs.
    /// </summary>
    public List<GameObject> bulletprefab = new List<GameObject>();
   
    float interval = 0.15f;
    void OnEnable(){
        StartCoroutine(threadShoot());
    }
    void OnDisable(){
        StopAllCoroutines();
    }
    IEnumerator threadShoot() {
      // The interval is read once per enable from the selected ship's Speed. For example, Speed 4
      // gives 0.25 s between volleys.
      interval = 1f / ShipManager.CollectionShip[ShipManager.SelectedShip].Speed; 
      WaitForSeconds delay = new WaitForSeconds(interval);
      while (true) {
          // Super-power mode ignores the cached delay and fires every 0.05 s of scaled time, which
          // is 20 volleys per second.
          if (!Player.bSupperPower){

            Shoot(Player.StatusUpdate);
            yield return delay;
          }else {
            Shoot(9);
            yield return new WaitForSeconds(0.05f);
          }
      }
  	}
   private void Shoot(int value){

        // The sound is spawned before the switch, so a value with no matching case still plays it
        // without firing.
        SimplePool.Spawn(_audioShoot, Vector3.zero, Quaternion.identity);
		switch(value){
			case (int)ShootState.Nomal:
				Nomal(transform.position );
				break;
			case (int)ShootState.Update1:
				Update1(transform.position );
				break;
			case (int)ShootState.Update2:
				Update2(transform.position );
				break;
			case (int)ShootState.Update3:
				Update3(transform.position );
				break;
			case (int)ShootState.Update4:
				Update4(transform.position );
				break;
			case (int)ShootState.Update5:
				Update5(transform.position );
				break;
			case (int)ShootState.Update6:
				Update6(transform.position );
				break;
			case (int)ShootState.Update7:
				Update7(transform.position );
				break;
			case (int)ShootState.Update8:
				Update8(transform.position );
				break;
			case (int)ShootState.Update9:
				Update9(transform.position );
				break;
			case (int)ShootState.Update10:
				Update10(transform.position );
				break;
			default:
				break;
		}
 }
	/// <summary>
	/// The base level fires a single untilted bullet straight from the weapon position.
	/// </summary>
	public void Nomal(Vector3 playerpostion){
			SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
	}
	public void Update1(Vector3 playerpostion){
		
		// Offsets use world Vector3.right and left, not the weapon's own axes. A positive z angle
		// turns counterclockwise, so the right bullet at −8° leans right and the left one at +8°
		// leans left, which splits the pair outward.
		SimplePool.Spawn(bulletprefab[0], playerpostion+ Vector3.right *0.2f, Quaternion.Euler(0f,0f,-8));
		SimplePool.Spawn(bulletprefab[0], playerpostion+ Vector3.left *0.2f, Quaternion.Euler(0f,0f,8));
	}
	public void Update2(Vector3 playerpostion){
		
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-16));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,16));
	}
	public void Update3(Vector3 playerpostion){
		
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-8));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,8));
		// The outer pair sits 0.4 out at ±24°, three times the inner tilt, so the fan widens
		// toward its edges.
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.4f, Quaternion.Euler(0f,0f,-24));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.4f, Quaternion.Euler(0f,0f,24));
	}
	public void Update4(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[0],playerpostion , Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-16));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,16));
		// Update4 adds a center shot and widens the tilts to ±16° and ±32°. Update5 spawns the
		// identical five-bullet layout.
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.4f, Quaternion.Euler(0f,0f,-32));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.4f, Quaternion.Euler(0f,0f,32));
	}
	public void Update5(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-16));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,16));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.4f, Quaternion.Euler(0f,0f,-32));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.4f, Quaternion.Euler(0f,0f,32));
	}
	public void Update6(Vector3 playerpostion){
		// From Update6 on, the layout stays fixed and only the prefabs change. Here the inner
		// three use entry 1. Update7 uses entry 1 throughout, Update8 uses entry 2 for the inner
		// three and entry 1 for the outer pair, and Update9 uses entry 2 throughout.
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-16));
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,16));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.right *0.4f, Quaternion.Euler(0f,0f,-32));
		SimplePool.Spawn(bulletprefab[0],playerpostion + Vector3.left *0.4f, Quaternion.Euler(0f,0f,32));
	}
	public void Update7(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-16));
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,16));
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.right *0.4f, Quaternion.Euler(0f,0f,-32));
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.left *0.4f, Quaternion.Euler(0f,0f,32));
	}
	public void Update8(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-16));
		SimplePool.Spawn(bulletprefab[2],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,16));
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.right *0.4f, Quaternion.Euler(0f,0f,-32));
		SimplePool.Spawn(bulletprefab[1],playerpostion + Vector3.left *0.4f, Quaternion.Euler(0f,0f,32));
	}
	public void Update9(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion + Vector3.right *0.2f, Quaternion.Euler(0f,0f,-16));
		SimplePool.Spawn(bulletprefab[2],playerpostion + Vector3.left *0.2f, Quaternion.Euler(0f,0f,16));
		SimplePool.Spawn(bulletprefab[2],playerpostion + Vector3.right *0.4f, Quaternion.Euler(0f,0f,-32));
		SimplePool.Spawn(bulletprefab[2],playerpostion + Vector3.left *0.4f, Quaternion.Euler(0f,0f,32));
	}
	public void Update10(Vector3 playerpostion){
		// Update10 drops the fan: six entry-2 bullets stack at the weapon position with identity
		// rotation, so they overlap unless the prefab spreads them.
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
	}
}
