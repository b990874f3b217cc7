/*
 * Follows Level1 and Level2 from load to exit: the loading screen with muted audio and its
 * particle restarts, the intro and outro videos that hide the player and give way to two clicks,
 * the donate popup that stops time, level unlocking, the next-scene load, subtitles, and the
 * reveal and ambush triggers. Scene loads show up as "scene" lines printed by the host and caught
 * with Play.Printed, so a test can check both that none is printed before a time and that one
 * follows.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests {
	/// <summary>
	/// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
	/// </summary>
	static bool Active (Host host, string name) {
		return host.Find (name).activeInHierarchy;
	}

	/// <summary>
	/// The Black alpha is 1 on a fully black screen and 0 once it has faded in. CrossFadeAlpha sets
	/// it at once, so it can be read right after the call.
	/// </summary>
	static float BlackAlpha (Host host) {
		return host.Find ("Black").GetComponent<Image> ().canvasRenderer.GetAlpha ();
	}

	[Fact]
	public void LevelStartsSilentBehindTheLoadingScreenThenFadesIn () {
		// The loading screen and the silence last past 1.9 s and are over by 2.1 s.
		Host host = Play.Scene ("Level2", "wait 1.9");
		Assert.True (Active (host, "LoadingScreen"));
		Assert.Equal (0, AudioListener.volume);
		host.Do ("wait 0.2");
		Assert.False (Active (host, "LoadingScreen"));
		Assert.Equal (0, BlackAlpha (host));
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void LoadingParticlesRestartEveryPointSixSeconds () {
		// A new host run for 2 s prints Particles four times, which fits a restart every 0.6 s at
		// 0, 0.6, 1.2 and 1.8.
		Assert.Equal (4, Regex.Matches (Play.Printed (new Host ("Level2"), "wait 2"), "Particles").Count);
	}

	[Fact]
	public void IntroVideoHidesThePlayerUntilItEndsOrTwoClicksSkipIt () {
		// The intro is gone 7.1 s after the start. One click on Black does not skip it, but a
		// second one does.
		Host host = Play.Scene ("Level1", "wait 2.1");
		Assert.True (Active (host, "IntroVideo"));
		Assert.False (Active (host, "Hero") || Active (host, "Controls"));
		host.Do ("wait 5");
		Assert.False (Active (host, "IntroVideo"));
		Assert.True (Active (host, "Hero") && Active (host, "Controls"));
		host = Play.Scene ("Level1", "wait 2.1", "click Black");
		Assert.True (Active (host, "IntroVideo"));
		host.Do ("click Black");
		Assert.False (Active (host, "IntroVideo"));
		Assert.True (Active (host, "Hero"));
	}

	[Fact]
	public void AClickOnTheMenuButtonHiddenDuringTheIntroDoesNothing () {
		// The menu button is hidden during the intro, so a click on it leaves no loading screen
		// 0.6 s later.
		Assert.False (Active (Play.Scene ("Level1", "wait 2.1", "click MenuButton", "wait 0.6"), "LoadingScreen"));
	}

	[Fact]
	public void DonatePopupHoldsTimeUntilTheGameStarts () {
		// Without ShowAds saved as 1 the popup stays hidden. With it, time stands at 0 until the
		// StartGame event, which also leaves the screen clear.
		Assert.False (Active (Play.Scene ("Level2", "wait 2.1"), "DonatePopup"));
		Host host = Play.Scene ("Level2", "pref ShowAds 1", "wait 2.1");
		Assert.True (Active (host, "DonatePopup"));
		Assert.Equal (0, Time.timeScale);
		host.Do ("event Canvas StartGame");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0, BlackAlpha (host));
	}

	[Fact]
	public void OutroUnlocksTheNextLevelAndLoadsItAfterTheVideoOrTwoClicks () {
		// In Level2, EndLevelVideo unlocks level 3 and plays the outro. The next scene loads 8 s
		// after the event: 2 s plus 5.9 s print nothing, and the next 0.1 s prints it. A saved 5
		// is not lowered, and two clicks on Black load Level3 at once.
		Host host = Play.Scene ("Level2", "wait 2.1", "event Canvas EndLevelVideo", "wait 2");
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.True (Active (host, "OutroVideo"));
		Assert.False (Active (host, "Hero") || Active (host, "Controls"));
		Assert.DoesNotContain ("scene", Play.Printed (host, "wait 5.9"));
		Assert.Contains ("scene Level3", Play.Printed (host, "wait 0.1"));
		host = Play.Scene ("Level2", "pref UnlockedLevel 5", "wait 2.1", "event Canvas EndLevelVideo", "wait 2", "click Black");
		Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.Contains ("scene Level3", Play.Printed (host, "click Black"));
	}

	[Fact]
	public void ExitFadesAndLoadsTheNextLevelForThePlayerOnly () {
		// A zombie entering the exit does nothing. The player's entry plays the sound, blacks the
		// screen and unlocks level 3, then shows the loading screen at 0.5 s and loads Level3 by 1
		// s. A higher saved level, 7, stays as it is.
		Host host = Play.Scene ("Level2", "pref UnlockedLevel 2", "wait 2.1", "enter Exit Zombie");
		AudioSource sound = host.Find ("Canvas").GetComponent<AudioSource> ();
		Assert.False (sound.isPlaying);
		host.Do ("enter Exit");
		Assert.True (sound.isPlaying);
		Assert.Equal (1, BlackAlpha (host));
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
		host.Do ("wait 0.5");
		Assert.True (Active (host, "LoadingScreen"));
		Assert.Contains ("scene Level3", Play.Printed (host, "wait 0.5"));
		Play.Scene ("Level2", "pref UnlockedLevel 7", "wait 0.1", "enter Exit");
		Assert.Equal (7, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void SubtitlesShowEachLineForItsTimingInTheSavedLanguage () {
		// The first line is up at 2.9 s and the two-line one replaces it by 3.1 s. With Russian
		// saved, the first line shows in Russian.
		Host host = Play.Scene ("Level2", "wait 2.9");
		TextMesh text = host.Find ("Subtitles").GetComponentInChildren<TextMesh> ();
		Assert.Equal ("Stay close, team.", text.text);
		host.Do ("wait 0.2");
		Assert.Equal ("Clear the ward,\nthen find the exit.", text.text);
		host = Play.Scene ("Level2", "pref Language Russian", "wait 0.1");
		Assert.Equal ("Держитесь рядом.", host.Find ("Subtitles").GetComponentInChildren<TextMesh> ().text);
	}

	[Fact]
	public void RevealShowsTheSignOnceThePlayerEnters () {
		// The reveal reacts only to the player. The zombie's entry leaves the sign hidden and its
		// text clear, and the player's entry shows both and removes the trigger.
		Host host = Play.Scene ("Level2", "wait 0.1", "enter Reveal Zombie");
		SpriteRenderer sign = host.Find ("Sign").GetComponent<SpriteRenderer> ();
		TextMesh text = host.Find ("SignText").GetComponent<TextMesh> ();
		Assert.False (sign.enabled);
		Assert.Equal (0, text.color.a);
		host.Do ("enter Reveal");
		Assert.True (sign.enabled);
		Assert.Equal (1, text.color.a);
		Assert.Throws<ArgumentException> (() => host.Find ("Reveal"));
	}

	[Fact]
	public void AmbushHidesItsZombieUntilThePlayerEnters () {
		// The ambush trigger has no MeshRenderer and keeps Zombie2 inactive until the player
		// enters, after which the trigger is removed.
		Host host = Play.Scene ("Level2", "wait 1.1");
		Assert.False (Active (host, "Zombie2"));
		Assert.Null (host.Find ("Ambush").GetComponent<MeshRenderer> ());
		host.Do ("enter Ambush");
		Assert.True (Active (host, "Zombie2"));
		Assert.Throws<ArgumentException> (() => host.Find ("Ambush"));
	}

	[Fact]
	public void MenuButtonLeavesForTheMenuEvenWhileThePopupHoldsTime () {
		// The menu button works even while the popup holds time: time resumes and the screen goes
		// black. A second click adds nothing, the loading screen is up by 3 s, and Menu loads 3 s
		// after the first click.
		Host host = Play.Scene ("Level2", "pref ShowAds 1", "wait 2.1", "click MenuButton");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, BlackAlpha (host));
		Assert.DoesNotContain ("scene", Play.Printed (host, "click MenuButton", "wait 2.9"));
		Assert.True (Active (host, "LoadingScreen"));
		Assert.Contains ("scene Menu", Play.Printed (host, "wait 0.1"));
	}
}
