using System;

/// <summary>
/// The start; the host and its scenes come with the next step.
/// </summary>
public static class Program {
	public static void Main (string [] args) {
		Console.WriteLine ("Level scripts built.");
	}
}
