/*
 * Keeps a checkmark and the crosshair's assisted targeting in step with the AutoAim value stored
 * in PlayerPrefs, and flips that value on click. The crosshair is found in OnEnable, which Unity
 * runs before Start, so the SetAutoAim call in Start can use it.
 */
using UnityEngine;

public class MyAutoAimToggle : MonoBehaviour
{
    private vp_UICrosshair crosshair;
    private GameObject checkmark;

    // Start is called before the first frame update
    void Start()
    {
        // The second child is taken as the checkmark object.
        checkmark = transform.GetChild(1).gameObject;

        // A missing key reads as 0, so auto-aim starts off.
        SetAutoAim(PlayerPrefs.GetInt("AutoAim"));
    }

    private void OnEnable()
    {
        crosshair = GameObject.FindGameObjectWithTag("Crosshair").GetComponent<vp_UICrosshair>();
    }
    private void OnMouseDown()
    {
        int autoAim = PlayerPrefs.GetInt("AutoAim");

        if(autoAim == 0)
        {
            PlayerPrefs.SetInt("AutoAim",1);
            SetAutoAim(1);
        }
        else
        {
            PlayerPrefs.SetInt("AutoAim",0);
            SetAutoAim(0);
        }
    }

    /// <summary>
    /// Any value other than 0 or 1 leaves both the crosshair and the checkmark unchanged.
    /// </summary>
    public void SetAutoAim(int value)
    {
        if(value == 0)
        {
            crosshair.AssistedTargeting = false;
            checkmark.SetActive(false);
        }
        else if(value == 1)
        {
            crosshair.AssistedTargeting = true;
            checkmark.SetActive(true);
        }
    }
}
