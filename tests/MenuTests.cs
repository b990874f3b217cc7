/*
 * Checks the Menu scene's level carousel, whose Left, Right and Play buttons and per-level check
 * images follow the level in view and the saved UnlockedLevel. Also checks the level start, the
 * panel fade and the scroll push.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	/// <summary>
	/// LevelName is a UI Text with the name of the level in view, in the saved language.
	/// </summary>
	static string LevelName (Host host) {
		return host.Find ("LevelName").GetComponent<Text> ().text;
	}

	static bool Active (Host host, string name) {
		return host.Find (name).activeSelf;
	}

	/// <summary>
	/// Reads the red channel of the first Image under LevelN. It is 0 for every level on a new
	/// game, and with 3 saved it is 1 for level 3 and 0 for level 4.
	/// </summary>
	static float Check (Host host, int level) {
		return host.Find ("Level" + level).GetComponentInChildren<Image> ().color.r;
	}

	[Fact]
	public void AFirstCommandFindsTheMenuStarted () {
		// The menu is set up before the first command runs with no wait, so a single GoRight
		// already reaches Prison.
		Assert.Equal ("Prison", LevelName (Play.Scene ("Menu", "event Levels GoRight")));
	}

	[Fact]
	public void CarouselWalksTheLevelsShowingPlayOnlyWhereUnlocked () {
		Host host = Play.Scene ("Menu", "wait 0.1");
		Assert.Equal ("Hospital", LevelName (host));
		Assert.False (Active (host, "Left"));
		for (int level = 1; level <= 13; level++) {
			Assert.Equal (0, Check (host, level));
		}
		host.Do ("event Levels GoRight");
		Assert.Equal ("Prison", LevelName (host));
		Assert.True (Active (host, "Left"));
		Assert.False (Active (host, "Play"));
		// Each step right moves the strip's target 10 to the left.
		Assert.Equal (-10, host.Find ("Levels").GetComponent<MyScrollTranslate> ().targetPosition.x);
		// Eleven more steps reach level 13, Airport, where Right hides. One step left gives Vault,
		// level 12.
		for (int level = 3; level <= 13; level++) {
			host.Do ("event Levels GoRight");
		}
		Assert.Equal ("Airport", LevelName (host));
		Assert.False (Active (host, "Right"));
		host.Do ("event Levels GoLeft");
		Assert.Equal ("Vault", LevelName (host));
		Assert.True (Active (host, "Right"));
		// With 3 saved, Play shows on level 3 and hides again on level 4.
		host = Play.Scene ("Menu", "pref UnlockedLevel 3", "pref Language Russian", "wait 0.1");
		Assert.Equal ("Госпиталь", LevelName (host));
		Assert.Equal (1, Check (host, 3));
		Assert.Equal (0, Check (host, 4));
		host.Do ("event Levels GoRight", "event Levels GoRight");
		Assert.True (Active (host, "Play"));
		host.Do ("event Levels GoRight");
		Assert.False (Active (host, "Play"));
	}

	[Fact]
	public void LevelOneStaysPlayableOnANewGame () {
		// Level 1 shows Play even when nothing is saved.
		Assert.True (Active (Play.Scene ("Menu", "wait 0.1", "event Levels GoRight", "event Levels GoLeft"), "Play"));
	}

	[Fact]
	public void StartLevelFadesToLoadingAndLoadsTheChosenLevel () {
		// The chosen level is 2. After 0.5 s the name is hidden and Loading shows, and Level2
		// loads by 1 s.
		Host host = Play.Scene ("Menu", "pref UnlockedLevel 3", "wait 0.1", "event Levels GoRight", "event Levels StartLevel", "wait 0.5");
		Assert.False (Active (host, "LevelName"));
		Assert.True (Active (host, "Loading"));
		Assert.Contains ("scene Level2", Play.Printed (host, "wait 0.5"));
	}

	[Fact]
	public void FadeSwapsThePanelsAtFullBlackAndBack () {
		// The fade is full at 0.48 s with the main panel still up. By 0.5 s the panels have
		// swapped and the fade is clear, and a second FadeIn swaps them back.
		Host host = Play.Scene ("Menu", "wait 0.1", "event Fade FadeIn", "wait 0.48");
		CanvasRenderer fade = host.Find ("Fade").GetComponent<Image> ().canvasRenderer;
		Assert.Equal (1, fade.GetAlpha ());
		Assert.True (Active (host, "MainPanel"));
		host.Do ("wait 0.02");
		Assert.False (Active (host, "MainPanel"));
		Assert.True (Active (host, "LevelPanel"));
		Assert.Equal (0, fade.GetAlpha ());
		host.Do ("event Fade FadeIn", "wait 0.5");
		Assert.True (Active (host, "MainPanel"));
		Assert.False (Active (host, "LevelPanel"));
	}

	[Fact]
	public void ScrollPushStopsAfterItsTimeAndIgnoresAnotherMeanwhile () {
		// The second push, opposite in sign, is ignored while the first runs, so the velocity
		// stays (300, 0) until it stops by 0.5 s.
		Host host = Play.Scene ("Menu", "wait 0.1", "event Scroll Move 1", "event Scroll Move -1");
		ScrollRect scroll = host.Find ("Scroll").GetComponent<ScrollRect> ();
		Assert.Equal (new Vector2 (300, 0), scroll.velocity);
		host.Do ("wait 0.5");
		Assert.Equal (Vector2.zero, scroll.velocity);
	}
}
