using UnityEngine;

public class MyZoom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown(){
		// Re-applies the saved sensitivity after the zoom has changed it.
		My_FPPlayer pl = GameObject.FindGameObjectWithTag ("Player").GetComponent<My_FPPlayer> ();
		pl.StartCoroutine ("ResetSensitivityDelay");
	}
}
