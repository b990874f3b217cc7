using UnityEngine;

/// <summary>
/// A member's voice: an important sound cuts in over any other; another plays only while canPlay,
/// which is false until the last clip has played for its length.
/// </summary>
public class MyCompanionAudioSource : MonoBehaviour {
	public bool canPlay = true;
	private AudioSource src;
	private float endTime;

	void Awake () {
		src = GetComponent<AudioSource> ();
	}

	void Update () {
		if (!canPlay && Time.time >= endTime) {
			canPlay = true;
		}
	}

	public void MakeSound (AudioClip clip, bool important) {
		if (important || canPlay) {
			src.clip = clip;
			src.Play ();
			canPlay = false;
			endTime = Time.time + clip.length;
		}
	}
}
