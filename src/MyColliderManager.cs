/*
 * Adds a MeshCollider to each active, static leaf object under this one that lacks one.
 * ExecuteInEditMode lets the method run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MyColliderManager : MonoBehaviour
{
    public void CreateColliders()
    {
        print("Created");
        Transform[] allTransforms = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform child in allTransforms)
        {
            // Only objects with no children qualify, so objects that only group other objects get
            // no collider.
            if (child.gameObject.activeInHierarchy && child.gameObject.isStatic && child.childCount == 0)
            {
                MeshCollider meshCollider = child.gameObject.GetComponent<MeshCollider>();

                if(meshCollider == null)
                {
                    child.gameObject.AddComponent<MeshCollider>();
                }
            }
        }
    }

}
