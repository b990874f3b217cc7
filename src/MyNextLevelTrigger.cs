/*
 * When the player is inside this trigger, it fades to the loading screen and raises the saved
 * unlocked level to this trigger's target. It then loads the target scene one second later. used
 * makes all of this happen once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MyNextLevelTrigger : MonoBehaviour
{
    public string nextLevel;
    private bool used;
    private MyLoadingScreen canvas;
    private int myUnlockedLevel;

    private void Awake()
    {
        // The canvas is found in Awake so it is ready before any trigger callback.
        canvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<MyLoadingScreen>();
    }

    private void Start()
    {
        // The level number is read the same way as on the loading screen: the characters after the
        // fifth.
        string lvlString = nextLevel.Substring(5, nextLevel.Length - 5);
        print(lvlString);

        myUnlockedLevel = int.Parse(lvlString);
    }

    private void OnTriggerStay(Collider other)
    {
        // OnTriggerStay fires on every physics step while the player is inside; used stops the
        // repeats.
        if(!used && other.gameObject.tag == "Player")
        {
            canvas.StartNewLevel();
            StartCoroutine("StartLevel");

            int savedLevel = PlayerPrefs.GetInt("UnlockedLevel");

            if (savedLevel < myUnlockedLevel)
            {
                PlayerPrefs.SetInt("UnlockedLevel", myUnlockedLevel);
            }
            used = true;
        }
    }

    IEnumerator StartLevel()
    {
        // The one-second delay lets the half-second fade to black finish first.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadSceneAsync(nextLevel);
    }
}
