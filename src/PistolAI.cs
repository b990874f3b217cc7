/*
 * Fires a pistol once per Shoot call. It restarts the muzzle particle effect, turns its light on
 * and fires through the shooter, then a coroutine turns the light off 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PistolAI : MonoBehaviour {
	
	private ParticleSystem fire;
	private vp_Shooter shooter;
	private Light lgt;
	// Use this for initialization
	void Start () {
		fire = GetComponentInChildren<ParticleSystem> ();
		shooter = GetComponent<vp_Shooter> ();
		lgt = GetComponentInChildren<Light> ();
	}

	public void Shoot () {
		if (fire != null) {
			fire.Stop ();
			lgt.enabled = true;
			shooter.TryFire ();
			fire.Play ();
		}
		if (this != null) StartCoroutine ("LightOff");
	}

	IEnumerator LightOff () {
		yield return new WaitForSeconds (0.1f);
		if (lgt != null) lgt.enabled = false;
	}
}
