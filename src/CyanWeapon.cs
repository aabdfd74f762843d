/*
 * Fires volleys of pooled bullets from the weapon's position for as long as the component is
 * enabled. A coroutine started in OnEnable loops forever: it spawns a shot sound and the volley
 * chosen by Player.StatusUpdate, then waits one interval. OnDisable stops the loop. While
 * Player.bSupperPower is set, the loop fires the pattern for value 9 every 0.05 s instead. Every
 * pattern places all bullets at the same point with identity rotation, so any spread among them
 * comes from the bullet prefabs themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CyanWeapon : MonoBehaviour{
    public GameObject _audioShoot;
    /// <summary>
    /// The patterns index entries 0 to 2. A pattern that uses entry 1 or 2 needs the list to hold
    /// that many prefabs, or the List indexer throws ArgumentOutOfRangeException.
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
      // Speed is read once per enable, so a ship change takes effect only after the component is
      // disabled and enabled again. For example, Speed 5 gives 0.2 s between volleys.
      interval = 1f / ShipManager.CollectionShip[ShipManager.SelectedShip].Speed; 
      // The cached WaitForSeconds is reused for each normal volley. It runs on scaled time, so
      // setting timeScale to zero pauses firing.
      WaitForSeconds delay = new WaitForSeconds(interval);
      while (true) {
          // The flag is checked on each pass, so switching it takes effect once the current wait
          // ends.
          if (!Player.bSupperPower){

            Shoot(Player.StatusUpdate);
            yield return delay;
          }else {
            // Passes the raw value 9, which the switch matches against the ShootState casts like
            // any other status.
            Shoot(9);
            yield return new WaitForSeconds(0.05f);
          }
      }
  	}
   private void Shoot(int value){

        // The sound is spawned at the origin before the switch, so it plays even when the value
        // matches no case and no bullets appear.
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
	/// Each pattern spawns all its bullets in one frame at playerpostion. Counts grow by one per
	/// level, from two here to six at Update4, and stay at six after that.
	/// </summary>
	public void Nomal(Vector3 playerpostion){
			SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
			SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
	}
	public void Update1(Vector3 playerpostion){
		
		SimplePool.Spawn(bulletprefab[0],playerpostion , Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion , Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion , Quaternion.identity);
	}
	public void Update2(Vector3 playerpostion){
		
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
	}
	public void Update3(Vector3 playerpostion){
		
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		
	}
	public void Update4(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
	}
	/// <summary>
	/// From here the mix moves to later prefabs. Update5 uses three of entry 1 and three of entry
	/// 0, Update6 six of entry 1, Update7 four of entry 1 and two of entry 2, Update8 four of entry
	/// 2 and two of entry 1, and Update9 six of entry 2.
	/// </summary>
	public void Update5(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[0],playerpostion, Quaternion.identity);
	}
	public void Update6(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
	}
	public void Update7(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
	}
	public void Update8(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[1],playerpostion, Quaternion.identity);
	}
	public void Update9(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
	}
	/// <summary>
	/// Spawns exactly what Update9 does.
	/// </summary>
	public void Update10(Vector3 playerpostion){
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
		SimplePool.Spawn(bulletprefab[2],playerpostion, Quaternion.identity);
	}
}
