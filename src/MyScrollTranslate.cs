/*
 * Drives a horizontal level-select strip: each step moves a target position by distance, and the
 * strip glides toward it every frame. myNum is the 1-based selected level, and it indexes both the
 * name table chosen by the Language preference and the scene list, so these arrays must stay in
 * the same order. The UnlockedLevel preference decides which level markers are lit and whether the
 * play button shows. StartLevel fades the menu and loads the chosen scene one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MyScrollTranslate : MonoBehaviour {
	public GameObject loadingScreen;
	public Vector3 targetPosition;
	public float distance;
	public Text levelText;
	public MyMenuTransition transition;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject playButton;
    private RectTransform rectTransform;
	public float smoothFactor = 2f;
	private int unlocked;

	//LevelNames
	string[] levelNames;
	string[] levelNamesEn = new string[] {
		"Hospital",
		"Prison",
		"Streets",
		"Gunshop",
		"Bandits",
		"Church",
		"Fountain Square",
		"Forest",
		"Factory",
		"Plant",
		"Store",
		"Vault",
		"Airport"
	};
	string[] levelNamesRu = new string[] {
		"Госпиталь",
		"Тюрьма",
		"Подворотни",
		"Оружейник",
		"Бандиты",
		"Церковь",
		"Площадь",
		"Лес",
		"Фабрика",
		"Завод",
		"Склад",
		"Бункер",
		"Аэропорт"
	};

	//Scenes
	string[] sceneNames = new string[] {
		"Level1",
		"Level2",
		"Level3",
		"Level4",
		"Level5",
		"Level6",
		"Level7",
		"Level8",
		"Level9",
		"Level10",
		"Level11",
		"Level12",
		"Level13"
	};

	private int myNum=1;

	// Use this for initialization
	void Start () {
        rectTransform = GetComponent<RectTransform>();
		targetPosition = rectTransform.localPosition;
		// Expects at least 13 children that each hold an Image. All start black, and the first
		// UnlockedLevel of them turn white, so a stored value of 3 lights levels 1 to 3 and no
		// stored value lights none.
		Image[] checkmarks = new Image[13];
		for (int i = 0; i < 13; i++) {
			Image img = transform.GetChild (i).gameObject.GetComponentInChildren<Image> ();
			img.color = new Color (0f,0f,0f,1f);
			checkmarks [i] = img;
		}
		unlocked = PlayerPrefs.GetInt ("UnlockedLevel");
		for (int i = 0; i < unlocked; i++) {
			checkmarks [i].color = new Color (1f, 1f, 1f, 1f);
		}
		if (PlayerPrefs.GetString ("Language") == "Russian") {
			levelNames = levelNamesRu;
		} else {
			levelNames = levelNamesEn;
		}
		ResetLevelName ();
		//Arrows setup
		if (myNum == 1)
			leftArrow.SetActive (false);
	}
	void Update () {
		// Lerp closes a fraction deltaTime * smoothFactor of the remaining gap each frame; at 60
		// fps and a factor of 2 that is about 3.3 percent, which gives an ease-out toward
		// targetPosition.
		rectTransform.localPosition = Vector3.Lerp (rectTransform.localPosition, targetPosition, Time.deltaTime * smoothFactor);
	}
	public void GoRight(){
		if (myNum < 13) {
			targetPosition += new Vector3 (distance, 0f, 0f);
			myNum += 1;
			// A level past the unlocked count hides the play button; with unlocked at 3, moving to
			// level 4 hides it.
			if (myNum > unlocked) {
				playButton.SetActive (false);
			} else {
				playButton.SetActive (true);
			}
			ResetLevelName ();
			if (myNum == 13) {
				rightArrow.SetActive (false);
			}
		}
		if (leftArrow.activeInHierarchy == false) {
			leftArrow.SetActive (true);
		}
	}
	public void GoLeft(){
		if (myNum > 1) {
			targetPosition -= new Vector3 (distance, 0f, 0f);
			myNum -= 1;
			// Level 1 always keeps the play button, even when unlocked is 0.
			if (myNum > 1 && myNum > unlocked) {
				playButton.SetActive (false);
			} else {
				playButton.SetActive (true);
			}
			ResetLevelName ();
			if (myNum == 1) {
				leftArrow.SetActive (false);
			}
		}
		if (rightArrow.activeInHierarchy == false) {
			rightArrow.SetActive (true);
		}
	}
	private void ResetLevelName(){
		levelText.text = levelNames [myNum-1];
	}

	//On Start
	public void StartLevel(){
		transition.object1 = levelText.gameObject;
		transition.object2 = loadingScreen;
		transition.first = true;
		transition.FadeIn ();
        StartCoroutine("DelayStartLevel");
	}
	/// <summary>
	/// The one-second wait lets the FadeIn started in StartLevel run before the load. sceneNames
	/// uses the same myNum - 1 index as the level name, so level 4 shows Gunshop and loads Level4.
	/// </summary>
	IEnumerator DelayStartLevel(){
		yield return new WaitForSeconds (1f);
		SceneManager.LoadSceneAsync (sceneNames[myNum-1]);
	}
}
