/*
 * Switches between two menu objects behind a fade. FadeIn darkens the image over half a second.
 * FadeOut then flips which of object1 and object2 is active and fades back out. first records
 * which object is shown next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyMenuTransition : MonoBehaviour
{
    Image img;
    public GameObject object1;
    public GameObject object2;
    public bool first = true;
    private void Start()
    {
        // The half-second wait in FadeOut uses scaled time, so the time scale is reset to 1 here.
        Time.timeScale = 1;
        img = GetComponent<Image>();
        // The image starts fully transparent so the menu can be seen.
        img.canvasRenderer.SetAlpha(0);
    }

    public void FadeIn()
    {
        img.CrossFadeAlpha(1, .5f, true);
        StartCoroutine("FadeOut");
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(.5f);

        if (first)
        {
            object1.SetActive(false);
            object2.SetActive(true);
            first = false;
        }

        else
        {
            object1.SetActive(true);
            object2.SetActive(false);
            first = true;
        }

        img.CrossFadeAlpha(0, .5f, true);
    }
}
