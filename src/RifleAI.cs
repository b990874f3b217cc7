/*
 * Fires a rifle once per Shoot call. It restarts the muzzle particles, enables the light and fires
 * through a child shooter; a coroutine then switches the light off after 0.03 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RifleAI : MonoBehaviour {
	
	private ParticleSystem fire;
	private vp_Shooter shooter;
	private Light lgt;
	// Use this for initialization
	void Start () {
		fire = GetComponentInChildren<ParticleSystem> ();
		shooter = GetComponentInChildren<vp_Shooter> ();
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
		yield return new WaitForSeconds (0.03f);
		// Checks that the light still exists before turning it off.
		if (this.gameObject != null) {
			if (lgt != null) {
				lgt.enabled = false;
			}
		}
	}
}
