using System;
using System.IO;

/// <summary>
/// Starts a scene in the host and gives it commands, as a player at the console would.
/// </summary>
static class Play {
	public static Host Scene (string scene, params string [] commands) {
		return new Host (scene).Do (commands);
	}

	public static Host Do (this Host host, params string [] commands) {
		foreach (string command in commands) {
			host.Do (command);
		}
		return host;
	}

	/// <summary>
	/// What the scripts and the host print while the commands run.
	/// </summary>
	public static string Printed (Host host, params string [] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			foreach (string command in commands) {
				host.Do (command);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
