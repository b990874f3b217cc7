/*
 * On the first click, resets time scale, starts the loading-screen fade and tells the player to go
 * to the menu.
 */
using UnityEngine;

public class MyGotoMenuButton : MonoBehaviour
{
    /// <summary>
    /// Blocks later clicks from starting the transition a second time.
    /// </summary>
    private bool used;
    private void OnMouseDown()
    {
        if (!used)
        {
            // The loading screen's waits use scaled time, so they need a time scale of 1 to
            // finish.
            Time.timeScale = 1;
            MyLoadingScreen loading = GameObject.FindGameObjectWithTag("Canvas").GetComponent<MyLoadingScreen>();
            loading.StartNewLevel();
            used = true;
            My_FPPlayer player = GameObject.FindGameObjectWithTag("Player").GetComponent<My_FPPlayer>();
            player.GotoMenu();
        }
    }
}
