/*
 * Checks the Level2 squad: handing play between the hero and the companions with Switch, reviving
 * a dead body with Heal while the player is held crouched, passing play on or ending the game when
 * the played member dies, and moving the drill with Tab. A member is played through its
 * controller, which carries the only Player tag and the HUD's event handler, while its body is
 * hidden.
 */
using System;
using UnityEngine;
using Xunit;

public class SquadTests {
	[Fact]
	public void SwitchHandsPlayToTheNextLivingMemberInSlotOrder () {
		// Switch from the hero goes to the priest in slot 3. The controller takes the priest's
		// place, the hero's body stays at (0, 0, -2), and the HUD and UI manager point at the
		// controller's event handler.
		Host host = Play.Scene ("Level2", "wait 0.1");
		Vector3 priestStood = host.Find ("Priest").transform.position;
		host.Do ("click Switch");
		GameObject priest = host.Find ("PriestController");
		Assert.Equal (new [] { priest }, GameObject.FindGameObjectsWithTag ("Player"));
		Assert.Equal (priestStood, priest.transform.position);
		Assert.False (host.Find ("Priest").activeSelf);
		Assert.True (host.Find ("HeroBody").activeSelf);
		Assert.Equal (new Vector3 (0, 0, -2), host.Find ("HeroBody").transform.position);
		Assert.False (host.Find ("Hero").activeSelf);
		vp_FPPlayerEventHandler handler = priest.GetComponent<vp_FPPlayerEventHandler> ();
		Assert.Same (handler, host.Find ("AmmoInfo").GetComponent<MyAmmoInfo> ().handler);
		Assert.Same (handler, host.Find ("HealthInfo").GetComponent<MyHealthInfo> ().handler);
		Assert.Same (handler, host.Find ("RootUI").GetComponent<vp_UIManager> ().Player);
		Assert.Equal ("Priest", host.Find ("Switch").GetComponent<SpriteRenderer> ().sprite.name);
		// With the prisoner dead, play wraps to the nurse in slot 0, and the next Switch skips the
		// dead slot 1 and returns to the hero.
		host.Do ("hurt Prisoner 100", "wait 0.1", "touch Switch");
		Assert.Equal ("NurseController", host.Find ("Player").name);
		host.Do ("click Switch");
		Assert.Equal ("Hero", host.Find ("Player").name);
	}

	[Fact]
	public void HealRevivesANearbyBodyWhileThePlayerCrouchesStill () {
		// The priest is played and killed, and after 2.1 s the body remains as DeadBody. Key T is
		// pressed before the heal checks.
		Host host = Play.Scene ("Level2", "wait 0.1", "click Switch", "hurt Player 100", "wait 2.1", "key T");
		Dummy body = host.Find ("DeadBody").GetComponent<Dummy> ();
		MyHealButton heal = host.Find ("Heal").GetComponent<MyHealButton> ();
		Assert.True (body.dead);
		// Heal shows and takes touches only while the player is near the body.
		host.Do ("goto DeadBody", "wait 0.1");
		Assert.True (heal.active && heal.GetComponent<SpriteRenderer> ().enabled && heal.GetComponent<BoxCollider> ().enabled);
		host.Do ("goto Exit", "wait 0.1");
		Assert.False (heal.active || heal.GetComponent<SpriteRenderer> ().enabled);
		// Healing revives the body at once and untags it. It holds the player crouched with no
		// acceleration, input off and Switch off, and 2.1 s later the alive flag is set and the
		// 0.18 acceleration, the input and Switch come back.
		host.Do ("goto DeadBody", "wait 0.1", "touch Heal");
		GameObject player = host.Find ("Player");
		MySwitchButton switchButton = host.Find ("Switch").GetComponent<MySwitchButton> ();
		Assert.False (body.dead);
		Assert.Equal ("Untagged", body.tag);
		Assert.True (player.GetComponent<vp_FPPlayerEventHandler> ().Crouch.Active);
		Assert.Equal (0, player.GetComponent<vp_FPController> ().MotorAcceleration);
		Assert.False (player.GetComponent<vp_FPInputMobile> ().enabled || switchButton.active);
		host.Do ("wait 2.1");
		Assert.True (body.anim.GetBool ("alive"));
		Assert.Equal (0.18f, player.GetComponent<vp_FPController> ().MotorAcceleration);
		Assert.True (player.GetComponent<vp_FPInputMobile> ().enabled && switchButton.active);
	}

	[Fact]
	public void DeathOfThePlayedMemberPassesPlayOnOrEndsTheGame () {
		// Switch is off while the hero dies. 2.1 s on, play passes to the priest, a DeadBody is
		// left at (0, 0, -2), and both Hero and HeroBody are removed. When the last member dies,
		// GameOver shows and Level2 reloads 4 s later.
		Host host = Play.Scene ("Level2", "wait 0.1", "hurt Hero 100", "wait 0.1");
		Assert.False (host.Find ("Switch").GetComponent<MySwitchButton> ().active);
		host.Do ("wait 2");
		Assert.Equal ("PriestController", host.Find ("Player").name);
		Assert.Equal (new Vector3 (0, 0, -2), host.Find ("DeadBody").transform.position);
		Assert.Throws<ArgumentException> (() => host.Find ("Hero"));
		Assert.Throws<ArgumentException> (() => host.Find ("HeroBody"));
		host.Do ("hurt Nurse 100", "hurt Prisoner 100", "wait 0.1", "hurt Player 100", "wait 2.1");
		Assert.True (host.Find ("GameOver").activeSelf);
		Assert.DoesNotContain ("scene", Play.Printed (host, "wait 3.9"));
		Assert.Contains ("scene Level2", Play.Printed (host, "wait 0.1"));
	}

	[Fact]
	public void TabMovesTheDrillThroughItsTeamTurningTheShortWayAndWraps () {
		// The first Tab shows DrillA where the drill stood and moves the drill 5 along -x, facing
		// 90, with DrillB still hidden. The second moves it to -30, facing -170, and the third
		// wraps it back to (-20, 0, 30) facing forward.
		Host host = Play.Scene ("Level2", "wait 0.1");
		Transform drill = host.Find ("Drill").transform;
		Assert.Equal (new Vector3 (-20, 0, 30), drill.position);
		Assert.False (host.Find ("DrillA").activeSelf);
		host.Do ("key Tab", "wait 0.1");
		Assert.True (host.Find ("DrillA").activeSelf);
		Assert.Equal (new Vector3 (-20, 0, 30), host.Find ("DrillA").transform.position);
		Assert.Equal (new Vector3 (-25, 0, 30), drill.position);
		Assert.False (host.Find ("DrillB").activeSelf);
		Assert.Equal (0, Quaternion.Angle (drill.rotation, Quaternion.Euler (0, 90, 0)), 1);
		host.Do ("key Tab", "wait 0.1");
		Assert.Equal (new Vector3 (-30, 0, 30), drill.position);
		Assert.Equal (0, Quaternion.Angle (drill.rotation, Quaternion.Euler (0, -170, 0)), 1);
		host.Do ("key Tab", "wait 0.1");
		Assert.Equal (new Vector3 (-20, 0, 30), drill.position);
		Assert.Equal (0, Quaternion.Angle (drill.rotation, Quaternion.identity), 1);
	}
}
