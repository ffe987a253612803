// The start: plays the engine's part. It builds each scene the game loads, runs frames of game
// time and reads the player's input as typed lines.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>Starts at the splash, or at the scene named by the first argument.</summary>
	public static void Main(string[] args)
	{
		Scenes.Start(name => Console.WriteLine("== scene " + name), args.Length > 0 ? args[0] : "Splash");
		Console.WriteLine("Commands: tap NAME, swipe left|right|up|down, key KEYCODE, wait SECONDS, show NAME, prefs, tilt X, press X Y, recv SENDER TEXT, invite SENDER, quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(Player.Do(line));
	}
}
