/*
 * Checks the Level2 HUD: the ammo and health texts, the weapon icon that follows the weapon
 * buttons, the auto-aim toggle with its saved choice and crosshair assist, and the
 * look-sensitivity handle, which zoom puts back. Saved choices are set with pref commands before
 * the first wait and read back through PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class HudTests {
	/// <summary>
	/// Reads the first TextMesh under the named object, where the HUD labels keep their text.
	/// </summary>
	static string Text (Host host, string name) {
		return host.Find (name).GetComponentInChildren<TextMesh> ().text;
	}

	static vp_UICrosshair Crosshair (Host host) {
		return host.Find ("Crosshair").GetComponent<vp_UICrosshair> ();
	}

	static Vector2 Look (Host host) {
		return host.Find ("Hero").GetComponent<vp_FPInputMobile> ().MouseLookSensitivity;
	}

	[Fact]
	public void AmmoInfoShowsTheHerosFirstWeapon () {
		Host host = Play.Scene ("Level2", "wait 3");
		// The hero's first weapon shows two counts joined by a slash, 36 and 12.
		Assert.Equal ("36/12", Text (host, "AmmoInfo"));
	}

	[Fact]
	public void AmmoInfoBlanksMeleeAndCountsGrenadesAsOne () {
		// One step back reaches a weapon whose ammo text is a single space. Three more steps reach
		// one shown as the single count 3.
		Host host = Play.Scene ("Level2", "wait 0.1", "click PrevWeapon");
		Assert.Equal (" ", Text (host, "AmmoInfo"));
		host.Do ("click PrevWeapon", "click PrevWeapon", "click PrevWeapon");
		Assert.Equal ("3", Text (host, "AmmoInfo"));
	}

	[Fact]
	public void HealthInfoShowsHealthRoundedUp () {
		Host host = Play.Scene ("Level2", "wait 0.1");
		Assert.Equal ("100%", Text (host, "HealthInfo"));
		// 12.5 damage leaves 87.5, which shows as 88%.
		host.Do ("hurt Hero 12.5", "wait 0.1");
		Assert.Equal ("88%", Text (host, "HealthInfo"));
	}

	[Fact]
	public void WeaponButtonsChangeTheWeaponAndThenItsIconByClickOrSecondFinger () {
		// The weapon changes at once but the icon lags one step. 0.1 s after NextWeapon the icon
		// still shows 1Pistol, and after another 0.1 s it shows 2Revolver. Two steps back from the
		// revolver pass the pistol and reach 10Axe.
		Host host = Play.Scene ("Level2", "wait 0.3", "click NextWeapon", "wait 0.1");
		SpriteRenderer icon = host.Find ("WeaponIcon").GetComponent<SpriteRenderer> ();
		Assert.Equal ("2Revolver", host.Find ("Hero").GetComponent<vp_FPPlayerEventHandler> ().CurrentWeaponName.Get ());
		Assert.Equal ("1Pistol", icon.sprite.name);
		host.Do ("wait 0.1");
		Assert.Equal ("2Revolver", icon.sprite.name);
		host.Do ("click PrevWeapon", "click PrevWeapon", "wait 0.2");
		Assert.Equal ("10Axe", icon.sprite.name);
		// A touch on NextWeapon made with a second touch elsewhere also changes the weapon, from
		// the axe to the pistol.
		host.Do ("touch NextWeapon", "touch AmmoInfo", "wait 0.2");
		Assert.Equal ("1Pistol", icon.sprite.name);
	}

	[Fact]
	public void CrosshairAssistFollowsAutoAimExceptForGrenades () {
		// AutoAim is saved as 1 before the scene starts. The weapon three steps back turns the
		// assist off, and the next weapon turns it on again.
		Host host = Play.Scene ("Level2", "pref AutoAim 1", "wait 0.1", "click PrevWeapon", "click PrevWeapon", "click PrevWeapon", "wait 0.2");
		Assert.False (Crosshair (host).AssistedTargeting);
		host.Do ("click NextWeapon", "wait 0.2");
		Assert.True (Crosshair (host).AssistedTargeting);
	}

	[Fact]
	public void AutoAimToggleFlipsTheSavedChoiceTheCrosshairAndTheCheckmark () {
		// Each click flips the saved int between 1 and 0 and sets the crosshair and the checkmark
		// to match. A new scene with 1 saved starts with the checkmark shown.
		Host host = Play.Scene ("Level2", "wait 0.1", "click AutoAim");
		Assert.Equal (1, PlayerPrefs.GetInt ("AutoAim"));
		Assert.True (Crosshair (host).AssistedTargeting);
		Assert.True (host.Find ("Checkmark").activeSelf);
		host.Do ("click AutoAim");
		Assert.Equal (0, PlayerPrefs.GetInt ("AutoAim"));
		Assert.False (Crosshair (host).AssistedTargeting);
		Assert.False (host.Find ("Checkmark").activeSelf);
		Assert.True (Play.Scene ("Level2", "pref AutoAim 1", "wait 0.1").Find ("Checkmark").activeSelf);
	}

	[Fact]
	public void SensitivityHandleSavesItsPlaceWithinItsClampsAndSetsTheLook () {
		// One drag of 30 puts the handle at x 1 and saves 0.75, and the look becomes 75 on both
		// axes, which is the saved value times 100. The pairs 0.75→1 and 0.4→-0.4 both fit x = 4 ×
		// (saved − 0.5). Two more drags stop at x 2, and a click without a drag keeps 0.4.
		Host host = Play.Scene ("Level2", "wait 0.1", "drag Handle 30");
		Assert.Equal (1, host.Find ("Handle").transform.localPosition.x, 3);
		Assert.Equal (0.75, PlayerPrefs.GetFloat ("LookSensitivity"), 3);
		Assert.Equal (75, Look (host).x, 3);
		Assert.Equal (75, Look (host).y, 3);
		host.Do ("drag Handle 30", "drag Handle 30");
		Assert.Equal (2, host.Find ("Handle").transform.localPosition.x, 3);
		host = Play.Scene ("Level2", "pref LookSensitivity 0.4", "wait 0.1");
		Assert.Equal (-0.4, host.Find ("Handle").transform.localPosition.x, 3);
		Assert.Equal (40, Look (host).x, 3);
		host.Do ("click Handle");
		Assert.Equal (0.4, PlayerPrefs.GetFloat ("LookSensitivity"), 3);
		Assert.Equal (40, Look (host).x, 3);
	}

	[Fact]
	public void ZoomPutsBackTheSavedSensitivityLater () {
		Host host = Play.Scene ("Level2", "pref LookSensitivity 0.4", "wait 0.1");
		// The look is overwritten by hand. 0.6 s after Zoom it is still 10, and by 0.8 s the saved
		// 0.4 is back as 40.
		host.Find ("Hero").GetComponent<vp_FPInputMobile> ().MouseLookSensitivity = new Vector2 (10, 10);
		host.Do ("click Zoom", "wait 0.6");
		Assert.Equal (10, Look (host).x);
		host.Do ("wait 0.2");
		Assert.Equal (40, Look (host).x, 3);
	}
}
