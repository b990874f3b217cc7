/*
 * Build decides from the scene name whether Menu or Level(n) fills the scene, and Make gathers
 * every top-level object it creates into roots. Once the builder returns, Build activates the
 * roots in the order they were made and then calls Engine.Start. Button, Controller, Companion,
 * Gun and Enemy put together the object groups that recur. A top-level object made with active
 * false never enters roots, so it stays hidden until a script activates it. Make adds top-level
 * objects to roots, so it works only after Build has created that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code from the game's scripts. Art is a named blank Sprite or AudioClip.
/// Each top-level object is built inactive and woken at the end, in the order built, so every
/// Awake and OnEnable finds what it looks up, as at a scene load.
/// </summary>
public partial class Host {
	/// <summary>
	/// The order is shared with the ammoCounts and clipCounts arrays in Controller, item by item,
	/// and the same names serve as the weapon icon sprites.
	/// </summary>
	static readonly string [] weapons = { "1Pistol", "2Revolver", "3M16", "4AK47", "5Shotgun", "6Uzi", "7GrenadeThrow", "8GrenadeLauncher", "9Bat", "10Axe" };
	/// <summary>
	/// Build replaces this list each time it runs, so a scene loaded later never wakes objects left
	/// over from the one before.
	/// </summary>
	private List<GameObject> roots;
	/// <summary>
	/// The scenes in the build, as the menu lists them.
	/// </summary>
	static readonly string [] scenes = Enumerable.Range (0, 14).Select (i => i == 0 ? "Menu" : "Level" + i).ToArray ();

	void Build (string name) {
		Engine.activeScene = name;
		roots = new List<GameObject> ();
		if (name == "Menu") {
			Menu ();
		} else {
			// The text after "Level" is the level number, so "Level7" gives 7. Only names that
			// InBuild accepted get this far.
			Level (int.Parse (name.Substring (5)));
		}
		// Objects are activated in the order Make added them, so the hero, made last in Level,
		// wakes after the HUD and squad it looks up.
		foreach (GameObject root in roots) {
			root.SetActive (true);
		}
		// Engine.Start runs only after every root is awake, so Start never sees an object that has
		// not yet been activated.
		Engine.Start ();
	}

	/// <summary>
	/// A top-level object waits, inactive, for the end of the build; a child is placed within its
	/// parent.
	/// </summary>
	GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true, params Type [] types) {
		GameObject o = new GameObject (name, types) { tag = tag };
		// A top-level object starts inactive even when it should appear, so no Awake runs before
		// the rest of the scene exists.
		if (parent == null) {
			o.SetActive (false);
			// With active false, the object stays out of roots and is never woken by Build.
			if (active) {
				roots.Add (o);
			}
		} else {
			o.transform.SetParent (parent.transform);
			// A child takes its own active flag, but it wakes only when every parent above it is
			// active.
			o.SetActive (active);
		}
		o.transform.localPosition = new Vector3 (x, y, z);
		// The rotation is reset here, so a caller that wants a heading sets it after Make returns,
		// as Companion does.
		o.transform.localRotation = Quaternion.identity;
		return o;
	}

	/// <summary>
	/// A HUD button, in the UICamera's view.
	/// </summary>
	GameObject Button (string name, GameObject parent, float x, string tag = "Untagged") {
		// Controls sits at y 1000, so a child button at local y 4 shares the world y of 1004 with
		// the top-level HUD buttons, in the UICamera's view.
		GameObject o = Make (name, parent, x, parent == null ? 1004 : 4, 0, tag);
		// The host's click and drag commands reach an object only when it has an enabled collider.
		o.AddComponent<BoxCollider> ();
		return o;
	}

	static Sprite [] Sprites (params string [] names) {
		return names.Select (n => new Sprite (n)).ToArray ();
	}

	static AudioClip [] Clips (string name) {
		// The game's scripts take clip arrays, so each sound is a one-item array.
		return new [] { new AudioClip (name, 1) };
	}

	GameObject Voice (GameObject parent) {
		GameObject voice = Make ("Voice", parent);
		voice.AddComponent<AudioSource> ();
		voice.AddComponent<MyCompanionAudioSource> ();
		return voice;
	}

	/// <summary>
	/// A squad member's player controller, as the hero's.
	/// </summary>
	GameObject Controller (string name, GameObject parent, int slot, GameObject deadBody) {
		// The Player tag is how the host's "Player" name is found. Only the hero's controller is
		// active when the scene starts, because the other controllers stay hidden under Prefabs.
		GameObject c = Make (name, parent, 0, 0, -2, "Player");
		c.AddComponent<BoxCollider> ();
		c.AddComponent<vp_FPController> ().MotorAcceleration = 0.18f;
		c.AddComponent<vp_FPInputMobile> ();
		vp_FPPlayerEventHandler handler = c.AddComponent<vp_FPPlayerEventHandler> ();
		handler.weaponNames = weapons;
		// The counts line up with weapons item by item: 36 rounds and a 12-round clip for 1Pistol,
		// and none for the bat or axe.
		handler.ammoCounts = new [] { 36, 24, 90, 120, 16, 150, 2, 3, 0, 0 };
		handler.clipCounts = new [] { 12, 6, 30, 30, 8, 50, 1, 1, 0, 0 };
		c.AddComponent<vp_FPPlayerDamageHandler> ().CurrentHealth = 100;
		c.AddComponent<vp_SimpleHUDMobile> ();
		Make ("PlayerCamera", c, 0, 1.6f, 0).AddComponent<Camera> ();
		Voice (c);
		My_FPPlayer player = c.AddComponent<My_FPPlayer> ();
		// The slot is the member's index in TeamSwitchAdvanced's team and controllers arrays.
		player.myNum = slot;
		player.dummy = deadBody;
		player.hiSound = Clips ("Hi");
		player.deathSounds = Clips ("Death");
		player.hurtSounds = Clips ("Hurt");
		player.healSound = Clips ("Heal");
		return c;
	}

	/// <summary>
	/// A companion's body, without its AI.
	/// </summary>
	GameObject Companion (string name, float x, float z, float heading) {
		GameObject c = Make (name, null, x, 0, z);
		// The heading is a turn about y. A heading of 180 has the body facing back along negative
		// z.
		c.transform.rotation = Quaternion.Euler (0, heading, 0);
		c.AddComponent<BoxCollider> ();
		c.AddComponent<Animator> ();
		NavMeshAgent agent = c.AddComponent<NavMeshAgent> ();
		agent.speed = 3.5f;
		agent.stoppingDistance = 1;
		c.AddComponent<vp_DamageHandler> ().CurrentHealth = 100;
		// The search range is measured from the Search child, which sits at the companion's own
		// position.
		Make ("Search", c).AddComponent<MySearch> ().range = 15;
		Voice (c);
		return c;
	}

	/// <summary>
	/// A companion's gun: a shooter, its AI, and muzzle particles and a flash light.
	/// </summary>
	GameObject Gun<T> (string name, GameObject parent, float damage) where T : Component {
		GameObject gun = Make (name, parent);
		gun.AddComponent<vp_Shooter> ().damage = damage;
		gun.AddComponent<T> ();
		Make ("Muzzle", gun).AddComponent<ParticleSystem> ();
		// The flash light starts switched off.
		Make ("Flash", gun).AddComponent<Light> ().enabled = false;
		return gun;
	}

	static GameObject Enemy (GameObject o) {
		o.AddComponent<BoxCollider> ();
		// The collider lets a shooter's raycast hit the enemy. Health above zero lets MySearch
		// pick it as a target.
		o.AddComponent<vp_DamageHandler> ().CurrentHealth = 100;
		return o;
	}

	void Level (int n) {
		// The click command places the pointer with Camera.main, so it needs this tag.
		GameObject mainCamera = Make ("Main Camera", null, 0, 1, -20, "MainCamera");
		mainCamera.AddComponent<Camera> ();
		mainCamera.AddComponent<MyCullingDistances> ();
		Make ("UICamera", null, 0, 1000, -10, "UICamera").AddComponent<Camera> ();
		GameObject rootUI = Make ("RootUI", null, 0, 1000, 0, "RootUI");
		rootUI.AddComponent<vp_UIManager> ();
		rootUI.AddComponent<vp_UFPSMobileDemo> ();
		Make ("Crosshair", rootUI, tag: "Crosshair").AddComponent<vp_UICrosshair> ();
		// The squad starts on slot 2, the hero.
		TeamSwitchAdvanced squad = Make ("TeamSwitch", tag: "TeamSwitch").AddComponent<TeamSwitchAdvanced> ();
		squad.num = 2;

		// The HUD. The tagged parts stay out of Controls: the hero looks them up by tag when it
		// comes back after a video, and a hidden object is not found.
		GameObject ammoInfo = Button ("AmmoInfo", null, -8, "AmmoInfo");
		Make ("Text", ammoInfo).AddComponent<TextMesh> ();
		ammoInfo.AddComponent<MyAmmoInfo> ();
		GameObject healthInfo = Button ("HealthInfo", null, -6, "HealthInfo");
		Make ("Text", healthInfo).AddComponent<TextMesh> ();
		healthInfo.AddComponent<MyHealthInfo> ();
		GameObject icon = Button ("WeaponIcon", null, -4, "WeaponIcon");
		icon.AddComponent<SpriteRenderer> ();
		icon.AddComponent<MyWeaponIcon> ().icons = Sprites (weapons);
		GameObject heal = Button ("Heal", null, -2, "Heal");
		heal.AddComponent<SpriteRenderer> ();
		heal.AddComponent<MyHealButton> ();
		GameObject switchButton = Button ("Switch", null, 0, "Switch");
		switchButton.AddComponent<SpriteRenderer> ();
		switchButton.AddComponent<MySwitchButton> ().heroes = Sprites ("Nurse", "Prisoner", "Hero", "Priest");
		GameObject controls = Make ("Controls", null, 0, 1000, 0);
		Button ("NextWeapon", controls, 2).AddComponent<MyNextWeapon> ();
		Button ("PrevWeapon", controls, 4).AddComponent<MyPrevWeapon> ();
		GameObject autoAim = Button ("AutoAim", controls, 6);
		Make ("Label", autoAim);
		Make ("Checkmark", autoAim);
		autoAim.AddComponent<MyAutoAimToggle> ();
		Button ("Zoom", controls, 8).AddComponent<MyZoom> ();
		Button ("MenuButton", controls, 10).AddComponent<MyGotoMenuButton> ();
		MySensitivitySlider slider = Button ("Handle", Make ("Sensitivity", controls, 0, -2, 0), 0).AddComponent<MySensitivitySlider> ();
		// The button is made at local y 4 like the others and then moved to the Sensitivity
		// object's origin, which puts the handle at world y 998.
		slider.transform.localPosition = Vector3.zero;
		slider.clamp1 = -2;
		slider.clamp2 = 2;
		slider.mySpeed = 0.1f;
		GameObject subtitles = Make ("Subtitles", null, 0, 1002, 0);
		Make ("Text", subtitles).AddComponent<TextMesh> ();
		MySubtitles lines = subtitles.AddComponent<MySubtitles> ();
		// Each string is verbatim, so the \n in it is a backslash and an n, not a line break. Both
		// language arrays run parallel to timing.
		lines.subtitlesEn = new [] { "Stay close, team.", @"Clear the ward,\nthen find the exit." };
		lines.subtitlesRu = new [] { "Держитесь рядом.", @"Зачистите палату,\nпотом ищите выход." };
		lines.timing = new [] { 3f, 4f };

		// The canvas: loading screen, fade, game over, donate popup and the videos.
		GameObject canvas = Make ("Canvas", null, 0, 1000, 0, "Canvas");
		canvas.AddComponent<AudioSource> ().clip = new AudioClip ("LevelEnd", 1);
		MyLoadingScreen loading = canvas.AddComponent<MyLoadingScreen> ();
		loading.showDonatePopup = true;
		loading.allImportantStuff = new [] { controls };
		// For Level13 this names Level14, which is not in scenes. If a script asks for it, Frame
		// only prints "no scene" and keeps the current scene.
		loading.EndNextLevel = "Level" + (n + 1);
		loading.videoLength = 5;
		GameObject particles = Make ("Particles", Make ("LoadingScreen", canvas));
		particles.AddComponent<ParticleSystem> ();
		particles.AddComponent<MyLoadingParticles> ();
		Make ("Black", canvas).AddComponent<Image> ();
		Make ("GameOver", canvas, active: false);
		Make ("DonatePopup", canvas, active: false);
		GameObject intro = Make ("IntroVideo", canvas, active: false);
		loading.endVideoObject = Make ("OutroVideo", canvas, active: false);
		// Only the first level plays the intro video.
		if (n == 1) {
			loading.videoObject = intro;
		}

		// Prefabs: an inactive holder, so nothing in it wakes; a controller's clone stays hidden
		// until the switch shows it, a dead body's clone lies in the scene.
		GameObject prefabs = Make ("Prefabs", active: false);
		// The dead body is active inside the inactive holder, so each clone of it appears at once.
		GameObject deadBody = Make ("DeadBody", prefabs, tag: "DeadFriend");
		deadBody.AddComponent<Animator> ();
		deadBody.AddComponent<Dummy> ();
		// Slot 2 stays null until the hero is made at the end. TeamSwitchAdvanced skips over null
		// controllers.
		GameObject [] controllers = { Controller ("NurseController", prefabs, 0, deadBody), Controller ("PrisonerController", prefabs, 1, deadBody), null, Controller ("PriestController", prefabs, 3, deadBody) };
		foreach (GameObject c in controllers.Where (c => c != null)) {
			c.SetActive (false);
		}

		// The companions, with the zombie ahead of them.
		GameObject nurse = Companion ("Nurse", -2, 0, 0);
		// The nurse's gun hangs from a Holster child, while the priest's is attached straight to
		// the body.
		Gun<PistolAI> ("Pistol", Make ("Holster", nurse), 5);
		NurseAI nurseAI = nurse.AddComponent<NurseAI> ();
		nurseAI.controller = controllers [0];
		nurseAI.distanceFollow = 6;
		nurseAI.distanceUnfollow = 3;
		nurseAI.distanceAttack = 6;
		nurseAI.coward = true;
		nurseAI.distanceScared = 2;
		nurseAI.distanceFlee = 5;
		nurseAI.hitSounds = Clips ("NurseHit");
		nurseAI.deathSounds = Clips ("NurseDeath");
		// The prisoner stands 20 ahead, turned to face back toward the others.
		GameObject prisoner = Companion ("Prisoner", 0, 20, 180);
		Make ("Bat", prisoner, tag: "Bat").AddComponent<vp_Shooter> ().damage = 20;
		PrisonerAI prisonerAI = prisoner.AddComponent<PrisonerAI> ();
		prisonerAI.controller = controllers [1];
		prisonerAI.distanceFollow = 6;
		prisonerAI.distanceUnfollow = 3;
		prisonerAI.distanceAttack = 1.5f;
		prisonerAI.hitSounds = Clips ("PrisonerHit");
		prisonerAI.deathSounds = Clips ("PrisonerDeath");
		GameObject priest = Companion ("Priest", 2, 0, 0);
		Gun<ShootgunAI> ("Shotgun", priest, 10);
		PriestAI priestAI = priest.AddComponent<PriestAI> ();
		priestAI.controller = controllers [3];
		priestAI.distanceFollow = 6;
		priestAI.distanceUnfollow = 3;
		priestAI.distanceAttack = 6;
		priestAI.hitSounds = Clips ("PriestHit");
		priestAI.deathSounds = Clips ("PriestDeath");
		// The hero's body is inactive and outside roots. It appears only when SwitchPlayer leaves
		// slot 2.
		GameObject heroBody = Make ("HeroBody", null, 0, 0, -2, active: false);
		Gun<RifleAI> ("Rifle", heroBody, 10);

		// The world.
		Enemy (Make ("Zombie", null, 0, 0, 10, "Enemy"));
		// At (40, 0, 40), Zombie2 is about 56 from the origin, well beyond the companions' search
		// range of 15. Zombie, at about 10.2 from the nurse, is inside that range.
		GameObject zombie2 = Enemy (Make ("Zombie2", null, 40, 0, 40, "Enemy"));
		GameObject ambush = Make ("Ambush", null, 30, 0, 0);
		ambush.AddComponent<BoxCollider> ();
		ambush.AddComponent<MeshRenderer> ();
		// The ambush holds only Zombie2.
		ambush.AddComponent<MyZombieSpawn> ().enemies = new [] { zombie2 };
		MyActivator reveal = Make ("Reveal", null, -30, 0, 0).AddComponent<MyActivator> ();
		reveal.sprites = new [] { Make ("Sign", null, -30, 2, 0).AddComponent<SpriteRenderer> () };
		reveal.texts = new [] { Make ("SignText", null, -30, 3, 0).AddComponent<TextMesh> () };
		GameObject exit = Make ("Exit", null, 0, 0, 50);
		exit.AddComponent<BoxCollider> ();
		exit.AddComponent<MyNextLevelTrigger> ().nextLevel = "Level" + (n + 1);
		Make ("Pickup", null, 5, 0, -5).AddComponent<PickupRotation> ().rotation = 2;
		GameObject crate = Make ("Crate", null, -5, 0, -5);
		foreach (string part in new [] { "Base", "SkinA", "SkinB", "SkinC" }) {
			Make (part, crate);
		}
		crate.AddComponent<RandomSkin> ();
		GameObject ragdoll = Make ("Ragdoll", null, 20, 1, 10);
		ragdoll.AddComponent<Animator> ();
		ragdoll.AddComponent<RagdollHelper> ();
		ragdoll.AddComponent<StairDismount> ();
		GameObject limb = Make ("Limb", ragdoll);
		limb.AddComponent<BoxCollider> ();
		// The limb stays kinematic until RagdollHelper's ragdolled setter switches it off.
		limb.AddComponent<Rigidbody> ().isKinematic = true;
		GameObject grenade = Make ("Grenade", null, 0, 0, 12);
		vp_Grenade blast = grenade.AddComponent<vp_Grenade> ();
		// Zombie, at z 10, is 2 from this grenade. That puts it inside the radius of 5, so
		// ExplodeDis takes 50 of its 100 health.
		blast.radius = 5;
		blast.damage = 50;
		grenade.AddComponent<My_LauncherGrenade> ();
		GameObject logger = Make ("Logger", null, 10, 0, -5);
		logger.AddComponent<BoxCollider> ();
		logger.AddComponent<MyColliderName> ();
		GameObject props = Make ("Props", null, -10, 0, -10);
		props.AddComponent<MyColliderManager> ();
		foreach (string part in new [] { "Wall", "Floor", "Shelf", "Barrel" }) {
			Make (part, props).isStatic = part != "Barrel";
		}
		// Props is not yet awake at this point, so Find finds no active Shelf and falls back to
		// the inactive one. It throws if Shelf has not been made first.
		Make ("Box", Find ("Shelf")).isStatic = true;
		GameObject drill = Make ("Drill", null, 0, 0, 30);
		drill.AddComponent<vp_FPInput> ();
		TeamSwitch drillSwitch = drill.AddComponent<TeamSwitch> ();
		drillSwitch.team = new [] { Make ("DrillA", null, -20, 0, 30), Make ("DrillB", null, -25, 0, 30), Make ("DrillC", null, -30, 0, 30) };
		// Each drill member gets its own heading after Make has reset its rotation.
		drillSwitch.team [1].transform.rotation = Quaternion.Euler (0, 90, 0);
		drillSwitch.team [2].transform.rotation = Quaternion.Euler (0, -170, 0);

		// The hero last: waking, it binds the HUD to itself.
		controllers [2] = Controller ("Hero", null, 2, deadBody);
		// Slot 2 gets the inactive HeroBody, matching the hero's controller in controllers.
		squad.team = new [] { nurse, prisoner, heroBody, priest };
		squad.controllers = controllers;
	}

	void Menu () {
		// RectTransform is attached when the object is created.
		GameObject levels = Make ("Levels", types: typeof (RectTransform));
		for (int i = 1; i < scenes.Length; i++) {
			// Level i is placed at x = 10 * (i - 1): Level1 at 0, Level13 at 120. Each has a Check
			// child with an Image.
			Make ("Check", Make (scenes [i], levels, 10 * (i - 1))).AddComponent<Image> ();
		}
		MyScrollTranslate carousel = levels.AddComponent<MyScrollTranslate> ();
		// The distance of -10 matches the 10-unit gap between level entries.
		carousel.distance = -10;
		carousel.levelText = Make ("LevelName").AddComponent<Text> ();
		carousel.leftArrow = Make ("Left");
		carousel.rightArrow = Make ("Right");
		carousel.playButton = Make ("Play");
		// The loading screen is made outside roots, so it stays hidden until a script activates
		// it.
		carousel.loadingScreen = Make ("Loading", active: false);
		GameObject fade = Make ("Fade");
		fade.AddComponent<Image> ();
		MyMenuTransition transition = fade.AddComponent<MyMenuTransition> ();
		transition.object1 = Make ("MainPanel");
		transition.object2 = Make ("LevelPanel", active: false);
		carousel.transition = transition;
		GameObject scroll = Make ("Scroll");
		scroll.AddComponent<UnityEngine.UI.ScrollRect> ();
		MyScroll push = scroll.AddComponent<MyScroll> ();
		push.transitionTime = 0.5f;
		push.acceleration = 300;
	}
}
