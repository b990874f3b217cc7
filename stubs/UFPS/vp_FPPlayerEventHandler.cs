// Stand-in for UFPS's vp_FPPlayerEventHandler and the small event types behind its members.
using System;
using UnityEngine;

/// <summary>
/// The player's weapons as the scene sets them and which one is current, with the values, attempts
/// and activities that the game's scripts read and try.
/// </summary>
public class vp_FPPlayerEventHandler : MonoBehaviour {
	public string [] weaponNames;
	public int [] ammoCounts;
	public int [] clipCounts;
	public int currentWeapon;
	public vp_Activity Crouch = new vp_Activity ();

	public vp_Value<string> CurrentWeaponName { get { return new vp_Value<string> (() => weaponNames [currentWeapon]); } }
	public vp_Value<int> CurrentWeaponAmmoCount { get { return new vp_Value<int> (() => ammoCounts [currentWeapon]); } }
	public vp_Value<int> CurrentWeaponClipCount { get { return new vp_Value<int> (() => clipCounts [currentWeapon]); } }
	public vp_Value<float> Health { get { return new vp_Value<float> (() => GetComponent<vp_FPPlayerDamageHandler> ().CurrentHealth); } }
	public vp_Attempt SetNextWeapon { get { return new vp_Attempt (() => Wield (1)); } }
	public vp_Attempt SetPrevWeapon { get { return new vp_Attempt (() => Wield (-1)); } }

	/// <summary>
	/// Moves through the weapons, wrapping at either end.
	/// </summary>
	bool Wield (int step) {
		currentWeapon = (currentWeapon + step + weaponNames.Length) % weaponNames.Length;
		return true;
	}
}

public class vp_Value<V> {
	private Func<V> read;

	public vp_Value (Func<V> read) {
		this.read = read;
	}

	public V Get () {
		return read ();
	}
}

public class vp_Attempt {
	private Func<bool> attempt;

	public vp_Attempt (Func<bool> attempt) {
		this.attempt = attempt;
	}

	public bool Try () {
		return attempt ();
	}
}

public class vp_Activity {
	public bool Active;

	public bool TryStart (bool startIfAllowed) {
		Active = true;
		return true;
	}
}
