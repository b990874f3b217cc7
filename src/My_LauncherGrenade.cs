/*
 * Makes the grenade call ExplodeDis on its vp_Grenade whenever it collides.
 */
using UnityEngine;

public class My_LauncherGrenade : MonoBehaviour {
    private void OnCollisionEnter() {
        GetComponent<vp_Grenade>().ExplodeDis();
    }
}
