using System;

/// <summary>
/// The start: builds SCENE ("Menu" by default, or "LevelN") and reads the player's input as typed
/// commands, one a line.
/// </summary>
public static class Program {
	public static void Main (string [] args) {
		new Host (args.Length > 0 ? args [0] : "Menu").Run (Console.In);
	}
}
