// Stand-in for UFPS's vp_Shooter and vp_Grenade, with the game's own ExplodeDis.
using System.Linq;
using UnityEngine;

/// <summary>
/// One shot straight ahead: the first collider hit loses damage from the vp_DamageHandler on it or
/// its parents.
/// </summary>
public class vp_Shooter : MonoBehaviour {
	public float damage;

	public void TryFire () {
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit)) {
			vp_DamageHandler target = hit.collider.GetComponentInParent<vp_DamageHandler> ();
			if (target != null) {
				target.CurrentHealth -= damage;
			}
		}
	}
}

public class vp_Grenade : MonoBehaviour {
	public float radius;
	public float damage;

	/// <summary>
	/// Every damage handler on an active object within radius loses damage, and the grenade is gone.
	/// </summary>
	public void ExplodeDis () {
		foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
			foreach (vp_DamageHandler target in o.GetComponents<vp_DamageHandler> ()) {
				if (Vector3.Distance (o.transform.position, transform.position) <= radius) {
					target.CurrentHealth -= damage;
				}
			}
		}
		Destroy (gameObject);
	}
}
