/*
 * Runs a draggable handle whose horizontal place between parent.x + clamp1 and parent.x + clamp2
 * stands for look sensitivity as a 0 to 1 fraction. Start restores the handle from the
 * LookSensitivity preference. Dragging steps the handle a fixed mySpeed in the direction the mouse
 * moves, and release stores the fraction and gives 100 times it to the player's mobile input.
 */
using UnityEngine;

public class MySensitivitySlider : MonoBehaviour {

    public float coef;
    public float offset;
    public float clamp1;
    public float clamp2;
	public float minVal;
	private float value;
	public float mySpeed;
	private float curX;
	private float prevX;
	Transform parentTransform;

	// Use this for initialization
	void Start () {
		parentTransform = this.transform.parent;
		if (PlayerPrefs.HasKey ("LookSensitivity")) {
			SetPosition ();
		}
		// The parent's x cancels out of the width, which is clamp2 - clamp1; with clamp1 at -1,
		// clamp2 at 1, the parent at 0 and the handle at 0.5, value is 1.5 / 2 = 0.75.
		value = (transform.localPosition.x - (parentTransform.position.x + clamp1))/((parentTransform.position.x + clamp2) - (parentTransform.position.x + clamp1));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void SetPosition(){
		transform.localPosition = new Vector3 ((PlayerPrefs.GetFloat ("LookSensitivity") * ((
            (parentTransform.position.x + clamp2) - (parentTransform.position.x + clamp1)))) + (parentTransform.position.x + clamp1),
            transform.localPosition.y, transform.localPosition.z);
	}
	private void OnMouseDown(){
		curX = Input.mousePosition.x;
		prevX = curX;
	}
	private void  OnMouseDrag(){
		prevX = curX;
		curX = Input.mousePosition.x;
		// Only the direction of the mouse movement counts here; the step size ignores how far the
		// mouse moved.
		if (curX > prevX) {
			transform.Translate (new Vector3 (mySpeed, 0f, 0f));
		} else if (curX < prevX) {
			transform.Translate (new Vector3 (-mySpeed, 0f, 0f));
		}
        // minVal raises only the lower bound, so value never drops below minVal / (clamp2 -
        // clamp1).
        transform.localPosition = new Vector3(
            Mathf.Clamp(transform.localPosition.x,(parentTransform.position.x + clamp1) + minVal,
            (parentTransform.position.x + clamp2)), transform.localPosition.y, transform.localPosition.z);
		value = (transform.localPosition.x - (parentTransform.position.x + clamp1))/((parentTransform.position.x + clamp2) - (parentTransform.position.x + clamp1));
		print (value);
	}
	private void OnMouseUp(){
		// Saved only on release; a tap without a drag saves the value of the handle's place.
		PlayerPrefs.SetFloat ("LookSensitivity", value);
		vp_FPInputMobile inp = GameObject.FindGameObjectWithTag ("Player").GetComponent<vp_FPInputMobile> ();
		inp.MouseLookSensitivity = new Vector2 (100f * value, 100f * value);
	}
}
