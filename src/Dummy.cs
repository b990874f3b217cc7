using UnityEngine;

/// <summary>
/// The body a fallen member leaves, tagged DeadFriend; it stays dead until a revive.
/// </summary>
public class Dummy : MonoBehaviour {
	public Animator anim;
	public bool dead = true;

	void Awake () {
		anim = GetComponent<Animator> ();
	}
}
