/*
 * Runs the level's opening and closing sequence on the canvas. Audio is muted and a loading screen
 * shows for 2 seconds. One of three things follows: an intro video, a donate popup that pauses
 * time until StartGame, or a fade-in from black. Two clicks in Update skip either the intro video
 * or the end video. EndLevelVideo saves the next level's number and plays the end video before
 * loading that scene. StartNewLevel fades to black and shows the loading screen; other scripts
 * also call it before they load a scene. The gameStarted, ready and endVideo fields decide which
 * skip branch Update runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyLoadingScreen : MonoBehaviour
{
    private GameObject loadingScreen;
    private Image black;
    public bool showDonatePopup;
    private GameObject donatePopup;
    public GameObject videoObject;
    public GameObject endVideoObject;
    public float videoLength;
    public GameObject[] allImportantStuff;
    public string EndNextLevel;
    public GameObject mainPlayer;
    private bool gameStarted;
    private bool ready;
    private bool endVideo;
    /// <summary>
    /// The number of clicks needed to skip a video. alreadyPressed counts clicks toward it across
    /// frames.
    /// </summary>
    private int pressToSkip = 2;
    private int alreadyPressed;
    private AudioSource src;
    private int myUnlockedLevel;
    // Start is called before the first frame update
    void Start()
    {
        // Audio stays silent until one of the start paths sets the volume back to 1.
        AudioListener.volume = 0f;
        // Child order matters: child 0 is the loading screen, child 1 the black fade image and
        // child 3 the donate popup.
        loadingScreen = transform.GetChild(0).gameObject;
        donatePopup = transform.GetChild(3).gameObject;
        black = transform.GetChild(1).GetComponent<Image>();
        src = GetComponent<AudioSource>();
        
        StartCoroutine("Init");

        // A stored ShowAds of 0, or a missing key, turns the popup off. This runs before Init
        // reaches its branch 2 seconds later.
        if(PlayerPrefs.GetInt("ShowAds") == 0)
        {
            showDonatePopup = false;
        }
    }

    IEnumerator Init()
    {
        // The black image is hidden while the loading screen shows, then brought back to cover the
        // scene.
        black.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        loadingScreen.SetActive(false);
        black.gameObject.SetActive(true);

        mainPlayer = GameObject.FindGameObjectWithTag("Player");

        // The branches are tried in order: intro video first, then donate popup, then a plain
        // fade-in.
        if (videoObject != null)
        {
            // The black image is made transparent so the video can be seen.
            black.canvasRenderer.SetAlpha(0);

            if (mainPlayer != null)
            {
                mainPlayer.SetActive(false);
            }

            videoObject.SetActive(true);

            foreach(GameObject go in allImportantStuff)
            {
                go.SetActive(false);
            }

            // ready set while gameStarted is still false turns on Update's click-to-skip branch
            // during the video.
            ready = true;
            StartCoroutine("ShowVideo");
        }

        else if (showDonatePopup)
        {
            donatePopup.SetActive(true);
            // Time scale 0 holds scaled waits until StartGame sets it back to 1. ready stays false
            // here, so clicks cannot skip.
            Time.timeScale = 0;
        }

        else
        {
            black.canvasRenderer.SetAlpha(1);
            // Fades from opaque to clear over 1 second. The true argument ignores time scale, so
            // the fade runs even at scale 0.
            black.CrossFadeAlpha(0, 1, true);
            AudioListener.volume = 1f;
            gameStarted = true;
            ready = true;
        }


    }

    /// <summary>
    /// Ends the donate-popup pause with the same fade-in and flags as Init's last branch.
    /// </summary>
    public void StartGame()
    {
        Time.timeScale = 1;
        black.canvasRenderer.SetAlpha(1);
        black.CrossFadeAlpha(0, 1, true);
        AudioListener.volume = 1f;
        gameStarted = true;
        ready = true;
    }

    IEnumerator EndLevelVideo()
    {
        yield return new WaitForSeconds(2);

        // Drops the first five characters of the scene name to get its number, so "Level12" gives
        // "12". The rest must be digits for int.Parse.
        string lvlString = EndNextLevel.Substring(5, EndNextLevel.Length-5);
        print(lvlString);

        myUnlockedLevel = int.Parse(lvlString);

        int savedLevel = PlayerPrefs.GetInt("UnlockedLevel");
        // The saved unlock only ever goes up; finishing an earlier level keeps the higher value.
        if(savedLevel < myUnlockedLevel)
        {
            PlayerPrefs.SetInt("UnlockedLevel",myUnlockedLevel);
        }

        // Without an end video, this coroutine only saves progress.
        if (endVideoObject != null)
        {
            // endVideo turns on Update's skip branch for the end video.
            endVideo = true;
            black.canvasRenderer.SetAlpha(0);

            mainPlayer = GameObject.FindGameObjectWithTag("Player");
            mainPlayer.SetActive(false);
            endVideoObject.SetActive(true);

            foreach (GameObject go in allImportantStuff)
            {
                go.SetActive(false);
            }

            yield return new WaitForSeconds(videoLength);

            // The fade and loading screen start one second before the scene load begins.
            StartNewLevel();
            yield return new WaitForSeconds(1);
            SceneManager.LoadSceneAsync(EndNextLevel);
        }
    }

    /// <summary>
    /// After videoLength seconds, brings back the player and allImportantStuff, hides the video and
    /// fades in. Update's skip does the same steps early.
    /// </summary>
    IEnumerator ShowVideo()
    {
        yield return new WaitForSeconds(videoLength);

        mainPlayer.SetActive(true);
        videoObject.SetActive(false);
        foreach (GameObject go in allImportantStuff)
        {
            go.SetActive(true);
        }

        black.canvasRenderer.SetAlpha(1);
        black.CrossFadeAlpha(0, 1, true);
        AudioListener.volume = 1f;
        gameStarted = true;
    }

    /// <summary>
    /// Plays the canvas audio and fades black in over half a second, then ShowLoading swaps the
    /// black image for the loading screen.
    /// </summary>
    public void StartNewLevel()
    {
        src.Play();
        black.canvasRenderer.SetAlpha(0);
        black.CrossFadeAlpha(1, .5f, true);

        StartCoroutine("ShowLoading");
    }  

    IEnumerator ShowLoading()
    {
        // Waits, in scaled time, for the half-second fade to end before swapping in the loading
        // screen.
        yield return new WaitForSeconds(.5f);
        black.gameObject.SetActive(false);
        loadingScreen.SetActive(true);
    }

    private void Update()
    {
        // The intro branch is checked first. Once gameStarted is true, only the end-video branch
        // can run.
        if (!gameStarted && ready)
        {
            if (Input.GetMouseButtonDown(0))
            {
                alreadyPressed++;

                if(alreadyPressed >= pressToSkip)
                {
                    gameStarted = true;
                    alreadyPressed = 0;

                    // Stopping ShowVideo keeps it from repeating these steps when its wait ends.
                    StopCoroutine("ShowVideo");

                    if (mainPlayer != null)
                    {
                        mainPlayer.SetActive(true);
                    }

                    if (videoObject != null)
                    {
                        videoObject.SetActive(false);
                    }

                    foreach (GameObject go in allImportantStuff)
                    {
                        go.SetActive(true);
                    }

                    black.canvasRenderer.SetAlpha(1);
                    black.CrossFadeAlpha(0, 1, true);
                    AudioListener.volume = 1f;
                }
            }
        }

        else if (endVideo)
        {
            if (Input.GetMouseButtonDown(0))
            {
                alreadyPressed++;

                if (alreadyPressed >= pressToSkip)
                {
                    endVideo = false;
                    // Stopping EndLevelVideo keeps it from calling StartNewLevel and loading the
                    // scene a second time.
                    StopCoroutine("EndLevelVideo");
                    StartNewLevel();
                    SceneManager.LoadSceneAsync(EndNextLevel);
                }
            }
        }
    }
}
