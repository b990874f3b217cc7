using UnityEngine;

/// <summary>
/// Runs in edit mode as well, so CreateColliders can add colliders to the saved scene.
/// </summary>
[ExecuteInEditMode]
public class MyColliderManager : MonoBehaviour
{
    public void CreateColliders()
    {
        print("Created");
        Transform[] allTransforms = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform loop in allTransforms)
        {
            // Only active, static leaf objects get colliders; parents are skipped.
            if (loop.gameObject.activeInHierarchy && loop.gameObject.isStatic && loop.childCount == 0)
            {
                MeshCollider tmpMesh = loop.gameObject.GetComponent<MeshCollider>();

                // Skipping objects that already have one keeps repeated runs from adding
                // duplicates.
                if(tmpMesh == null)
                {
                    loop.gameObject.AddComponent<MeshCollider>();
                }
            }
        }
    }

}
