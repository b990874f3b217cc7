using UnityEngine;
using Xunit;

public class HudTests {
	[Fact]
	public void AmmoInfoShowsTheHerosFirstWeapon () {
		Host host = Play.Scene ("Level2", "wait 3");
		Assert.Equal ("36/12", host.Find ("AmmoInfo").GetComponentInChildren<TextMesh> ().text);
	}
}
