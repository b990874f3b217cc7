/*
 * Mirrors the next-weapon button but requests the previous weapon, by click or by a second touch,
 * and resets the weapon icon after each request.
 */
using UnityEngine;

public class MyPrevWeapon : MonoBehaviour
{
    private MyWeaponIcon icon;
    private Camera uiCamera;
    // Start is called before the first frame update
    void Start()
    {
        icon = GameObject.FindGameObjectWithTag("WeaponIcon").GetComponent<MyWeaponIcon>();

        uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
    }

    private void OnMouseDown()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        // The player is found by tag on every click, not cached.
        player.GetComponent<vp_FPPlayerEventHandler>().SetPrevWeapon.Try();
        icon.Reset();
    }

    private void Update()
    {
        // Only a second finger that begins while exactly two touches are down is tested, using a
        // ray from the UI camera.
        if(Input.touchCount == 2)
        {
            if(Input.GetTouch(1).phase == TouchPhase.Began)
            {
                Ray ray = uiCamera.ScreenPointToRay(Input.GetTouch(1).position);
                RaycastHit hit;

                if(Physics.Raycast(ray,out hit))
                {
                    if(hit.transform.gameObject == this.gameObject)
                    {
                        GameObject player = GameObject.FindGameObjectWithTag("Player");

                        // Unlike the touch path in the next-weapon button, this path does not
                        // check for a missing player.
                        player.GetComponent<vp_FPPlayerEventHandler>().SetPrevWeapon.Try();
                        icon.Reset();
                    }
                }
            }
        }
    }
}
