/*
 * Moves a ScrollRect sideways. Move sets a horizontal velocity of acceleration times sign, and a
 * coroutine sets it back to zero after transitionTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyScroll : MonoBehaviour
{
    private UnityEngine.UI.ScrollRect scroll;
    public float transitionTime;
    public float acceleration;
    private int myNum = 1;

    void Start()
    {
        scroll = GetComponent<UnityEngine.UI.ScrollRect>();
    }

    public void Move(int sign)
    {
        // The call is ignored while the view is still moving, so presses cannot stack. With
        // acceleration 500 and sign -1, the velocity becomes (-500, 0).
        if(scroll.velocity == Vector2.zero)
        {
            scroll.velocity = new Vector2(acceleration * sign, 0);
            StartCoroutine("Stop");
        }
    }

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(transitionTime);
        scroll.velocity = Vector2.zero;
    }
}
