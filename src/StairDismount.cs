/*
 * A left click that hits a rigidbody belonging to this object's hierarchy switches RagdollHelper
 * to ragdoll. That body is then pushed along the click ray for a quarter second.
 */
using UnityEngine;

public class StairDismount : MonoBehaviour {
	private float impactEndTime;
	private Rigidbody impactTarget;
	private Vector3 impact;

	// Use this for initialization
	void Start () {
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))	{
			Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(mouseRay, out hit) && hit.transform.root.gameObject == gameObject && hit.rigidbody != null) {
				Debug.Log(hit.transform.gameObject);
				RagdollHelper helper = GetComponent<RagdollHelper>();
				helper.ragdolled = true;
				impactTarget = hit.rigidbody;
				impact = mouseRay.direction * 2f;
				impactEndTime = Time.time + 0.25f;
			}
		}
		// impactEndTime starts at 0, so nothing is pushed before the first hit. After a hit, each
		// frame adds a velocity change of 2 units/s along the ray until the 0.25 s window ends.
		if (Time.time < impactEndTime) {
			impactTarget.AddForce(impact, ForceMode.VelocityChange);
		}
	}
}
