using UnityEngine;

/// <summary>
/// A member's voice: an important sound cuts in over any other; another plays only while canPlay,
/// which is false until the last clip has played for its length.
/// </summary>
public class MyCompanionAudioSource : MonoBehaviour {
	private AudioSource src;
	private float endTime;

	public bool canPlay { get { return Time.time >= endTime; } }

	void Awake () {
		src = GetComponent<AudioSource> ();
	}

	public void MakeSound (AudioClip clip, bool important) {
		if (important || canPlay) {
			src.clip = clip;
			src.Play ();
			endTime = Time.time + clip.length;
		}
	}
}
