/*
 * Acts as a sprite button that asks the TeamSwitch to change the controlled hero and then shows
 * heroes[sw.num] as its icon. It responds to a click and to a second finger touching it, and it
 * can be hidden or shown together with its collider.
 */
using UnityEngine;

public class MySwitchButton : MonoBehaviour {
	private BoxCollider box;
	private SpriteRenderer spr;
	public TeamSwitchAdvanced sw;
    public Sprite[] heroes;
    private SpriteRenderer rend;
	private Camera uiCamera;

	public bool active = true;
	void Awake(){
		box = GetComponent<BoxCollider> ();
		spr = GetComponent<SpriteRenderer> ();
		uiCamera = GameObject.FindGameObjectWithTag ("UICamera").GetComponent<Camera>();
		sw = GameObject.FindGameObjectWithTag ("TeamSwitch").GetComponent<TeamSwitchAdvanced> ();
		rend = GetComponent<SpriteRenderer> ();
	}
	public void Activate(){
		if (box != null) {
			box.enabled = true;
		}
		spr.enabled = true;
		active = true;
	}
	public void Deactivate(){
		box.enabled = false;
		spr.enabled = false;
		active = false;
	}
	void OnMouseDown(){
        sw.SwitchPlayer ();
		IconCheck ();
	}
    public void IconCheck() {
        rend.sprite = heroes[sw.num];
    }
	void Update(){
		// Handles only the second of exactly two touches, as it begins, by raycasting from the UI
		// camera; a hit on this object does the same as a click.
		if (Input.touchCount == 2) {
			if (Input.GetTouch (1).phase == TouchPhase.Began) {
				Ray ray = uiCamera.ScreenPointToRay (Input.GetTouch (1).position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					if (hit.transform.gameObject == this.gameObject) {
						sw.SwitchPlayer();
						IconCheck();
					}
				}
			}
		}
	}
}
