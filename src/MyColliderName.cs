using UnityEngine;

/// <summary>
/// Logs every object it keeps touching, once per physics step.
/// </summary>
public class MyColliderName : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionStay(Collision other)
    {
        print(other.gameObject);
        print("COllidipong");
    }
}
