/*
 * Each frame, writes the current weapon's ammo into every TextMesh under this object, reading the
 * weapon name and counts from the player event handler. Two named weapons show a blank, two others
 * show a single total, and all the rest show two counts separated by a slash.
 */
using UnityEngine;

public class MyAmmoInfo : MonoBehaviour
{
    public vp_FPPlayerEventHandler handler;
    private TextMesh[] tms;

    // Start is called before the first frame update
    void Start()
    {
        // Text meshes are collected once here, so ones added later are never updated.
        tms = GetComponentsInChildren<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        if (handler != null)
        {
            if ((handler.CurrentWeaponName.Get() == "9Bat") || (handler.CurrentWeaponName.Get() == "10Axe"))
            {
                foreach (TextMesh tm in tms)
                {
                    tm.text = " ";
                }
            }

            else if ((handler.CurrentWeaponName.Get() == "7GrenadeThrow") || (handler.CurrentWeaponName.Get() == "8GrenadeLauncher"))
            {
                foreach (TextMesh tm in tms)
                {
                    // Clip and reserve are summed into one number: clip 1 and ammo 3 show as 4.
                    tm.text = (handler.CurrentWeaponClipCount.Get() + handler.CurrentWeaponAmmoCount.Get()).ToString();
                }
            }

            else
            {
                foreach (TextMesh tm in tms)
                {
                    // Ammo count comes first, then clip count: ammo 12 and clip 30 show as 12/30.
                    tm.text = handler.CurrentWeaponAmmoCount.Get() + "/" + handler.CurrentWeaponClipCount.Get();
                }
            }
        }
    }
}
