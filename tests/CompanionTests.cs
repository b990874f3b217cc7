/*
 * Drives the Level2 scene through Play and checks how the companions behave: the nurse moving
 * between seek, shoot, reload, idle, follow and flee, hit cries with a pause between them, death,
 * the priest's and prisoner's attacks, turning to a new enemy, and gun flashes. Each test starts
 * its own host, steps time with wait commands, and then reads animator flags, state machines,
 * lights and the zombie's health. The squad slots read here (0 Nurse, 1 Prisoner, 3 Priest) are
 * the ones SquadTests switches through.
 */
using System;
using UnityEngine;
using Xunit;

public class CompanionTests {
	/// <summary>
	/// Returns the squad's TeamSwitchAdvanced, whose team and controllers arrays are indexed by
	/// slot.
	/// </summary>
	static TeamSwitchAdvanced Squad (Host host) {
		return host.Find ("TeamSwitch").GetComponent<TeamSwitchAdvanced> ();
	}

	/// <summary>
	/// Every damage assert reads this value, so a shot's damage shows as the drop between asserts.
	/// </summary>
	static float ZombieHealth (Host host) {
		return host.Find ("Zombie").GetComponent<vp_DamageHandler> ().CurrentHealth;
	}

	[Fact]
	public void NurseSeeksShootsReloadsThenIdlesAndFollowsThePlayer () {
		Host host = Play.Scene ("Level2", "wait 0.1");
		NurseAI nurse = host.Find ("Nurse").GetComponent<NurseAI> ();
		Animator anim = nurse.GetComponent<Animator> ();
		Light flash = host.Find ("Pistol").GetComponentInChildren<Light> ();
		// The nurse is the controller in squad slot 0.
		Assert.Same (nurse.controller.name, Squad (host).controllers [0].name);
		Assert.Equal (NurseAI.States.Seek, nurse.fsm.State);
		// The test raises the shot itself as the ShootEnemy event on the nurse.
		host.Do ("wait 2", "event Nurse ShootEnemy");
		Assert.True (anim.GetBool ("shoot"));
		Assert.True (flash.enabled);
		Assert.Equal (95, ZombieHealth (host));
		// The pistol's muzzle light is out again within 0.1 s of the shot.
		host.Do ("wait 0.1");
		Assert.False (flash.enabled);
		// Nine more shots make ten in all. The reload flag is expected after the next 0.1 s step,
		// so ten shots empty the nurse's load.
		for (int shot = 1; shot < 10; shot++) {
			host.Do ("event Nurse ShootEnemy");
		}
		host.Do ("wait 0.1");
		Assert.True (anim.GetBool ("reload"));
		// With the zombie killed by 100 damage, the nurse goes Idle with both the shoot and reload
		// flags cleared.
		host.Do ("event Nurse FinishReload", "goto Nurse", "hurt Zombie 100", "wait 0.1");
		Assert.False (anim.GetBool ("reload") || anim.GetBool ("shoot"));
		Assert.Equal (NurseAI.States.Idle, nurse.fsm.State);
		// Sending the player to the pickup puts the nurse in Follow with a moving agent. Three
		// seconds later she is Idle again and the move flag is off.
		host.Do ("goto Pickup", "wait 0.1");
		Assert.Equal (NurseAI.States.Follow, nurse.fsm.State);
		Assert.True (anim.GetBool ("move") && nurse.GetComponent<NavMeshAgent> ().velocity != Vector3.zero);
		host.Do ("wait 3");
		Assert.Equal (NurseAI.States.Idle, nurse.fsm.State);
		Assert.False (anim.GetBool ("move"));
	}

	[Fact]
	public void NurseFleesFromAZombieTooNearThenIdles () {
		// The zombie is placed at the nurse and its spot is kept. After 1.5 s she must have left
		// Flee and stand more than 3.9 from that spot.
		Host host = Play.Scene ("Level2", "wait 2", "goto Nurse Zombie", "wait 0.1");
		NurseAI nurse = host.Find ("Nurse").GetComponent<NurseAI> ();
		Vector3 stood = host.Find ("Zombie").transform.position;
		Assert.Equal (NurseAI.States.Flee, nurse.fsm.State);
		host.Do ("wait 1.5");
		Assert.NotEqual (NurseAI.States.Flee, nurse.fsm.State);
		Assert.True (Vector3.Distance (stood, nurse.transform.position) > 3.9f);
	}

	[Fact]
	public void CompanionsCryOutWhenHurtAndDieOnceKeepingTheirShootFlag () {
		Host host = Play.Scene ("Level2", "wait 2.1", "hurt Nurse 10", "wait 0.1");
		AudioSource voice = host.Find ("Nurse").GetComponentInChildren<AudioSource> ();
		Assert.Equal ("NurseHit", voice.clip.name);
		// Clearing the clip by hand shows whether the next hurt plays anything. A second hit 0.1 s
		// later plays nothing, but one after a further second does.
		voice.clip = null;
		host.Do ("hurt Nurse 10", "wait 0.1");
		Assert.Null (voice.clip);
		host.Do ("wait 1", "hurt Nurse 10", "wait 0.1");
		Assert.Equal ("NurseHit", voice.clip.name);
		string [] names = { "Nurse", "Prisoner", "Priest" };
		// Each companion takes 100 damage. After 1.1 s every body must have die set while still
		// keeping shoot set, its agent off, and its companion audio still allowed to play.
		foreach (string name in names) {
			host.Do ("hurt " + name + " 100");
		}
		host.Do ("wait 1.1");
		foreach (string name in names) {
			GameObject body = host.Find (name);
			Assert.True (body.GetComponent<Animator> ().GetBool ("die") && body.GetComponent<Animator> ().GetBool ("shoot"));
			Assert.False (body.GetComponent<NavMeshAgent> ().enabled);
			Assert.True (body.GetComponentInChildren<MyCompanionAudioSource> ().canPlay);
		}
		// Dead companions free slots 0, 1 and 3 and their weapons leave the scene. With no one
		// else alive, Switch keeps the Hero as the player.
		foreach (int slot in new [] { 0, 1, 3 }) {
			Assert.True (Squad (host).team [slot] == null && Squad (host).controllers [slot] == null);
		}
		foreach (string weapon in new [] { "Holster", "Bat", "Shotgun" }) {
			Assert.Throws<ArgumentException> (() => host.Find (weapon));
		}
		host.Do ("click Switch");
		Assert.Equal ("Hero", host.Find ("Player").name);
	}

	[Fact]
	public void PriestShootsSixToALoad () {
		Host host = Play.Scene ("Level2", "wait 2.1");
		Animator anim = host.Find ("Priest").GetComponent<Animator> ();
		Assert.Equal ("PriestController", Squad (host).controllers [3].name);
		for (int shot = 0; shot < 6; shot++) {
			host.Do ("event Priest ShootEnemy");
		}
		Assert.Equal (40, ZombieHealth (host));
		host.Do ("wait 0.1");
		Assert.True (anim.GetBool ("reload"));
		host.Do ("event Priest FinishReload");
		Assert.False (anim.GetBool ("reload"));
	}

	[Fact]
	public void PrisonerSwingsInReachAndSeeksAgainAfterAHitOnceOutOfReach () {
		Host host = Play.Scene ("Level2", "wait 3");
		PrisonerAI prisoner = host.Find ("Prisoner").GetComponent<PrisonerAI> ();
		Assert.Equal ("PrisonerController", Squad (host).controllers [1].name);
		Assert.True (prisoner.GetComponent<Animator> ().GetBool ("shoot") && prisoner.GetComponent<Animator> ().applyRootMotion);
		host.Do ("event Prisoner ShootEnemy");
		Assert.Equal (80, ZombieHealth (host));
		host.Do ("goto Exit Zombie", "wait 0.1");
		Assert.Equal (PrisonerAI.States.Shoot, prisoner.fsm.State);
		host.Do ("event Prisoner OneHitTrue", "wait 0.1");
		Assert.Equal (PrisonerAI.States.Seek, prisoner.fsm.State);
		Assert.False (prisoner.GetComponent<Animator> ().GetBool ("shoot"));
	}

	[Fact]
	public void CompanionsTurnToTheNextEnemyWhoseHealthSitsOnItsParent () {
		Host host = Play.Scene ("Level2", "wait 3");
		var aside = new [] { ("Nurse", -3f), ("Priest", 3f), ("Prisoner", 1.2f) };
		foreach ((string name, float x) in aside) {
			GameObject ghoul = new GameObject ("Ghoul");
			ghoul.AddComponent<vp_DamageHandler> ().CurrentHealth = 100;
			new GameObject ("Head") { tag = "Enemy" }.transform.SetParent (ghoul.transform);
			ghoul.transform.position = host.Find (name).transform.position + new Vector3 (x, 0, 0);
		}
		host.Do ("hurt Zombie 100", "wait 2");
		foreach ((string name, float x) in aside) {
			Transform body = host.Find (name).transform;
			Assert.InRange (Quaternion.Angle (body.rotation, Quaternion.LookRotation (new Vector3 (x, 0, 0))), 0, 5);
		}
	}

	[Fact]
	public void GunsFlashForTheirOwnTime () {
		Host host = Play.Scene ("Level2", "wait 0.1", "click Switch", "click Switch", "click Switch", "event Rifle Shoot", "event Pistol Shoot");
		Light rifle = host.Find ("Rifle").GetComponentInChildren<Light> ();
		Light pistol = host.Find ("Pistol").GetComponentInChildren<Light> ();
		Assert.True (rifle.enabled && pistol.enabled);
		Assert.True (host.Find ("Rifle").GetComponentInChildren<ParticleSystem> ().isPlaying);
		Assert.Equal (90, ZombieHealth (host));
		host.Do ("wait 0.04");
		Assert.False (rifle.enabled);
		Assert.True (pistol.enabled);
		host.Do ("event Shotgun Shoot", "wait 0.06");
		Assert.False (pistol.enabled);
		Assert.True (host.Find ("Shotgun").GetComponentInChildren<Light> ().enabled);
	}
}
