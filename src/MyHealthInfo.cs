using UnityEngine;

/// <summary>
/// Shows player health rounded up with a percent sign, e.g. 42.1 shows "43%".
/// </summary>
public class MyHealthInfo : MonoBehaviour
{
    public vp_FPPlayerEventHandler handler;
    private TextMesh[] tms;


    // Start is called before the first frame update
    void Start()
    {
        tms = GetComponentsInChildren<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        if (handler != null)
        {
            foreach(TextMesh tm in tms)
            {
                tm.text = Mathf.Ceil(handler.Health.Get()) + "%";
            }
        }
    }
}
