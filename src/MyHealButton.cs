/*
 * A heal button that stays hidden and unclickable until Activate is called. A mouse click, or the
 * second finger of a two-finger touch, asks the player to heal. Activate and Deactivate switch the
 * collider and sprite together and record the state in active.
 */
using UnityEngine;

public class MyHealButton : MonoBehaviour
{
    public bool active;
    private BoxCollider box;
    private SpriteRenderer spr;
    private Camera uiCamera;

    // Start is called before the first frame update
    void Start()
    {
        box = GetComponent<BoxCollider>();
        spr = GetComponent<SpriteRenderer>();

        // With the collider off, neither OnMouseDown nor the raycast in Update can hit the button.
        box.enabled = false;
        spr.enabled = false;

        uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
    }

    public void Activate()
    {
        box.enabled = true;
        spr.enabled = true;
        active = true;
    }

    public void Deactivate()
    {
        box.enabled = false;
        spr.enabled = false;
        active = false;
    }

    private void OnMouseDown()
    {
        My_FPPlayer player = GameObject.FindGameObjectWithTag("Player").GetComponent<My_FPPlayer>();
        player.Heal();
    }

    private void Update()
    {
        // Only runs when exactly two touches are down and the second began this frame. The ray
        // comes from the UI camera, and the button must be the first collider it hits.
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                Ray ray = uiCamera.ScreenPointToRay(Input.GetTouch(1).position);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.gameObject == this.gameObject)
                    {
                        My_FPPlayer player = GameObject.FindGameObjectWithTag("Player").GetComponent<My_FPPlayer>();
                        player.Heal();
                    }
                }
            }
        }
    }
}
