/*
 * Keeps the weapon icon sprite and the crosshair's aim assist in line with the player's current
 * weapon. Reset, or a direct start of ResetIcon, waits 0.15 s. It then reads the weapon name from
 * the player's event handler and maps each known name to one entry of icons, index 0 to 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyWeaponIcon : MonoBehaviour {
    public Sprite[] icons;
	vp_UICrosshair crosshair;
	SpriteRenderer render;
	private MyAutoAimToggle aimToggle;
	void Start () {
		render = GetComponent<SpriteRenderer>();
	}
	void Awake () {
		crosshair = GameObject.FindGameObjectWithTag("Crosshair").GetComponent<vp_UICrosshair>();
	}
	void Update () {
	 	
	}
    public void Reset() {
        StartCoroutine("ResetIcon");
    }
	IEnumerator ResetIcon(){
		yield return new WaitForSeconds (.15f);
		vp_FPPlayerEventHandler pl = GameObject.FindGameObjectWithTag("Player").GetComponent<vp_FPPlayerEventHandler>();
		var gunName = pl.CurrentWeaponName.Get ();

        //Change crosshair
        if (PlayerPrefs.GetInt("AutoAim") == 0) {
            crosshair.AssistedTargeting = false;
        } else {
            crosshair.AssistedTargeting = true;
        }

		// A name not listed here leaves the sprite unchanged and keeps the aim setting taken from
		// the preference.
		switch (gunName) {
		case "1Pistol":
			render.sprite = icons [0];
				break;
		case "2Revolver":
			render.sprite = icons [1];
				break;
                case "3M16":
			render.sprite = icons [2];
				break;
		case "4AK47":
			render.sprite = icons [3];
				break;
		case "5Shotgun":
			render.sprite = icons [4];
				break;
		case "6Uzi":
			render.sprite = icons [5];
				break;
		case "7GrenadeThrow":
			render.sprite = icons [6];
            crosshair.AssistedTargeting = false;
				break;
        case "8GrenadeLauncher":
            render.sprite = icons[7];
                crosshair.AssistedTargeting = false;
            break;		
        case "9Bat":
			render.sprite = icons [8];
				break;
            case "10Axe":
            render.sprite = icons[9];
            break;
		}
	
	}

}
