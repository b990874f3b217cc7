/*
 * Fires a shotgun once per Shoot call. It restarts the muzzle particles and lights the flash while
 * the child shooter fires, and a coroutine darkens the light 0.1 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShootgunAI : MonoBehaviour {

	private ParticleSystem fire;
	private vp_Shooter shooter;
	private AudioSource snd;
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

	/// <summary>
	/// Started by name from Shoot on every call.
	/// </summary>
	IEnumerator LightOff () {
		yield return new WaitForSeconds (0.1f);
		if (lgt != null) lgt.enabled = false;
	}
	
}
