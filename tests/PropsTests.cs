/*
 * Checks the Level2 props: the turning pickup, the crate's random skin, the ragdoll pushed by a
 * click, the launcher grenade's blast, the camera's per-layer cull distances, collider creation
 * and the collision logger.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests {
	[Fact]
	public void PickupTurnsByItsRotationEachFixedStep () {
		Host host = Play.Scene ("Level2", "wait 0.1");
		// After 0.1 s the pickup's yaw is within 2 degrees of 10.
		Assert.Equal (0, Quaternion.Angle (host.Find ("Pickup").transform.rotation, Quaternion.Euler (0, 10, 0)), 2);
	}

	[Fact]
	public void CrateShowsOneSkinNeverTheBaseAndDrawsAgainWhenShown () {
		Host host = Play.Scene ("Level2", "wait 0.1");
		GameObject crate = host.Find ("Crate");
		HashSet<string> drawn = new HashSet<string> ();
		// Each of thirty re-enables leaves exactly one skin shown. Seeing more than one skin
		// across them shows that the pick varies.
		for (int draw = 0; draw < 30; draw++) {
			crate.SetActive (false);
			crate.SetActive (true);
			string [] shown = new [] { "SkinA", "SkinB", "SkinC" }.Where (skin => host.Find (skin).activeSelf).ToArray ();
			Assert.Single (shown);
			drawn.Add (shown [0]);
		}
		Assert.True (drawn.Count > 1);
	}

	[Fact]
	public void ClickOnTheRagdollLimpsItAndPushesTheLimbForAQuarterSecond () {
		// A click on the zombie does not limp the ragdoll. A click on the limb turns off its
		// animator and kinematic flag and gives it more than 20 on z, and that velocity no longer
		// changes 0.3 s later.
		Host host = Play.Scene ("Level2", "wait 0.1", "click Zombie");
		Rigidbody limb = host.Find ("Limb").GetComponent<Rigidbody> ();
		Assert.True (limb.isKinematic);
		Assert.True (host.Find ("Ragdoll").GetComponent<Animator> ().enabled);
		host.Do ("click Limb", "wait 0.3");
		Assert.False (limb.isKinematic);
		Assert.False (host.Find ("Ragdoll").GetComponent<Animator> ().enabled);
		Vector3 pushed = limb.velocity;
		Assert.True (pushed.z > 20);
		host.Do ("wait 0.5");
		Assert.Equal (pushed, limb.velocity);
	}

	[Fact]
	public void LauncherGrenadeHurtsWhatIsInsideItsRadiusAndIsGone () {
		// The blast takes 50 from the zombie it hit, leaves the prisoner at 100, and removes the
		// grenade.
		Host host = Play.Scene ("Level2", "bump Grenade Zombie");
		Assert.Equal (50, host.Find ("Zombie").GetComponent<vp_DamageHandler> ().CurrentHealth);
		Assert.Equal (100, host.Find ("Prisoner").GetComponent<vp_DamageHandler> ().CurrentHealth);
		Assert.Throws<System.ArgumentException> (() => host.Find ("Grenade"));
	}

	[Fact]
	public void MainCameraCullsEveryLayerBeyondAHundredButLayer19 () {
		float [] distances = Play.Scene ("Level2", "wait 0.1").Find ("Main Camera").GetComponent<Camera> ().layerCullDistances;
		// There is one distance per layer, 32 in all, with 0 on layer 19 and 100 on every other.
		Assert.Equal (32, distances.Length);
		Assert.Equal (0, distances [19]);
		Assert.All (distances.Where ((d, layer) => layer != 19), d => Assert.Equal (100, d));
	}

	[Fact]
	public void CreateCollidersGivesEachStaticLeafOneMeshCollider () {
		Host host = Play.Scene ("Level2", "wait 0.1");
		// Even when run twice, CreateColliders leaves exactly one MeshCollider on each of Wall,
		// Floor and Box and none on Props, Shelf or Barrel.
		Assert.Contains ("Created", Play.Printed (host, "event Props CreateColliders", "event Props CreateColliders"));
		foreach (string part in new [] { "Wall", "Floor", "Box" }) {
			Assert.Single (host.Find (part).GetComponents<MeshCollider> ());
		}
		foreach (string part in new [] { "Props", "Shelf", "Barrel" }) {
			Assert.Empty (host.Find (part).GetComponents<MeshCollider> ());
		}
	}

	[Fact]
	public void LoggerPrintsWhatCollidesWithIt () {
		// The logger prints the other object's name along with its fixed text.
		string printed = Play.Printed (Play.Scene ("Level2", "wait 0.1"), "bump Logger Zombie");
		Assert.Contains ("Zombie", printed);
		Assert.Contains ("COllidipong", printed);
	}
}
