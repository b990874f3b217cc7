/*
 * Shows subtitle lines from the list chosen by the Language preference on every child TextMesh in
 * turn, holding line n for timing[n] seconds. timing needs at least as many entries as that list,
 * and the last line stays on screen after the loop ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MySubtitles : MonoBehaviour {
    public string[] subtitlesEn;
    public string[] subtitlesRu;
    private string[] subtitles;
	public float[] timing;
	private int myNum;
    private TextMesh [] text;
    private int subtitlesLength;
	void Start () {
        if (PlayerPrefs.GetString("Language") == "Russian") {
            subtitles = subtitlesRu;
        } else {
            subtitles = subtitlesEn;
        }
        text = GetComponentsInChildren<TextMesh>();
        subtitlesLength = subtitles.Length;
		StartCoroutine ("Subtitles");
	}
	IEnumerator Subtitles(){
		while (myNum < subtitlesLength) {
		    foreach (TextMesh tm in text) {
		        tm.text = subtitles [myNum];
		        tm.text = tm.text.Replace(@"\n", "\n");
		    }
		    yield return new WaitForSeconds (timing [myNum]);
            myNum++;
		}
	}	
}
