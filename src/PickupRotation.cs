using UnityEngine;

/// <summary>
/// Spins the object rotation degrees about Y each physics step; a value of 2 at 0.02 s steps gives
/// 100 degrees a second.
/// </summary>
public class PickupRotation : MonoBehaviour {
	public float rotation;
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		transform.Rotate (new Vector3 (0f, rotation, 0f));
	}
}
