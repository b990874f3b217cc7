using UnityEngine;

public class RandomSkin : MonoBehaviour {
	public GameObject [] meshes;
	private int childNum;
	// Use this for initialization
	void Awake () {
		//"Child Counter"
		childNum = transform.childCount - 1;

		//"Creating Game Object Array"
		meshes = new GameObject[childNum];
		// Child 0 is not a skin; children 1 to childCount-1 fill meshes and start hidden.
		for (int x = 0; x < childNum; x++) {
			GameObject mesh = transform.GetChild (x + 1).gameObject;
			meshes[x] = mesh;
			mesh.SetActive (false);
		}
	}
	
	void OnEnable () {
		//"Turn Off Any Model"
		foreach (GameObject mesh in meshes) {
			if (mesh.activeInHierarchy) {
				mesh.SetActive (false);
			}
		}

		// The upper bound is excluded, so ran is 1 to childNum.
		int ran = Random.Range (1, childNum + 1);
		transform.GetChild (ran).gameObject.SetActive(true);
	}
}
