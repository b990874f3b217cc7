using UnityEngine;

public class MyCullingDistances : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Camera cam = GetComponent<Camera>();

        // One entry per layer; Unity has 32.
        float[] distances = new float[32];
        for (var i = 0; i < distances.Length; i++)
        {
            // Layer 19 keeps 0, which means the camera's far plane is used for it.
            if (i != 19)
            {
                // Every other layer is culled beyond 100 units.
                distances[i] = 100;
            }
        }

        cam.layerCullDistances = distances;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
