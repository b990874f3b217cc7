using UnityEngine;

/// <summary>
/// The squad by slot (0 Nurse, 1 Prisoner, 2 the hero, 3 Priest): team holds each member's AI body
/// and controllers its player controller. A dead member's slots are empty.
/// </summary>
public class TeamSwitchAdvanced : MonoBehaviour {

	public GameObject [] team;
	public GameObject [] controllers;
	public int num;

	public void SwitchPlayer () {
		// The member being left stands as its body where its controller stood.
		if (team [num] != null) {
			team [num].transform.position = controllers [num].transform.position;
			team [num].transform.rotation = controllers [num].transform.rotation;
			team [num].SetActive (true);
		}
		controllers [num].SetActive (false);
		// Moves to the next member whose controller still lives, wrapping to 0.
		do {
			num ++;
			if (num >= controllers.Length) num = 0;
		} while (controllers [num] == null);
		// The next member's controller takes its body's place.
		controllers [num].transform.position = team [num].transform.position;
		controllers [num].transform.rotation = team [num].transform.rotation;
		controllers [num].SetActive (true);
		team [num].SetActive (false);
	}
}
