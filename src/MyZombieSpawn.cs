/*
 * Acts as a trigger volume that hides its mesh and turns its enemies off one second after start.
 * When a Player-tagged collider enters, it turns them all back on and destroys itself, so it fires
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyZombieSpawn : MonoBehaviour {
	public GameObject[] enemies;
	BoxCollider box;
	bool spawned;
	void Start () {
		box = GetComponent<BoxCollider> ();
		MeshRenderer mr = GetComponent<MeshRenderer> ();
		if (mr != null) {
			Destroy (mr);
		}
		StartCoroutine ("DeactivateEnemies");
	}
	IEnumerator DeactivateEnemies(){
		yield return new WaitForSeconds (1f);
		foreach (GameObject enemy in enemies) {
			enemy.SetActive (false);
		}
	}
	void OnTriggerEnter(Collider other){
		if (spawned) {
			return;
		}
		if (other.gameObject.tag == "Player") {
			SpawnEnemies ();
		}
	}
	void SpawnEnemies(){
		foreach (GameObject enemy in enemies) {
			enemy.SetActive (true);
		}
		// Destroying the object also stops a pending DeactivateEnemies, so an entry during the
		// first second leaves the enemies on.
		Destroy (this.gameObject);
	}
}
