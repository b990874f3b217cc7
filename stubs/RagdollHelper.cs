// Stand-in for the third-party ragdoll script that StairDismount switches on.
using UnityEngine;

/// <summary>
/// Ragdolled turns the Animator off and the children's Rigidbodies non-kinematic; false turns them
/// back.
/// </summary>
public class RagdollHelper : MonoBehaviour {
	private bool state;

	public bool ragdolled {
		get { return state; }
		set {
			state = value;
			GetComponent<Animator> ().enabled = !value;
			foreach (Rigidbody body in GetComponentsInChildren<Rigidbody> ()) {
				body.isKinematic = !value;
			}
		}
	}
}
