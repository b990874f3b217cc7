/*
 * Lets the player take over team members in turn. Start puts the player at team[num] and hides
 * that member. Each Tab press shows the current member where the player stands, moves the player
 * to the next member, and hides that member.
 */
using UnityEngine;

public class TeamSwitch : MonoBehaviour {

	public GameObject [] team;
	public int num;
	vp_FPInput input;
	int limit;

	void Start () {
		transform.position = team [num].transform.position;
		team [num].SetActive (false);
		limit = team.Length;
		input = GetComponent <vp_FPInput> ();
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Tab)) {
			team [num].SetActive(true);
			team [num].transform.position = transform.position;
			team [num].transform.rotation = transform.rotation;
			num ++;
			// Wraps the index. With three members, num 2 becomes 3 and then 0.
			if (num >=limit) num=0;
			transform.position = team[num].transform.position;

			Quaternion me = transform.rotation;
			Quaternion he = team[num].transform.rotation;

			// Keeping only y and w compares yaw alone; the sign of dif follows the turn from me to he.
			Quaternion meb = new Quaternion(0f, me.y,0f,me.w);
			Quaternion heb = new Quaternion(0f, he.y,0f,he.w);
			float dif = Quaternion.Angle(meb, heb);
			if ((meb.w * heb.y - meb.y * heb.w) * (meb.w * heb.w + meb.y * heb.y) < 0f) dif = -dif;
			// Quaternion.Angle gives 0 to 180 degrees, so the signed difference handed to the
			// input runs from -180 to 180.
			input.heroRotation = dif;
			input.heroSwitch = true;

			team[num].SetActive (false);
		} 
	}
}
