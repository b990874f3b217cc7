using UnityEngine;

/// <summary>
/// A companion's eyes: target is the nearest active enemy within range that still has health, or
/// null.
/// </summary>
public class MySearch : MonoBehaviour {
	public float range;

	public GameObject target {
		get {
			GameObject nearest = null;
			float nearestDist = range;
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("Enemy")) {
				float dist = Vector3.Distance (transform.position, enemy.transform.position);
				vp_DamageHandler hp = enemy.GetComponentInParent<vp_DamageHandler> ();
				if (dist <= nearestDist && hp != null && hp.CurrentHealth > 0) {
					nearest = enemy;
					nearestDist = dist;
				}
			}
			return nearest;
		}
	}
}
