using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: opens the shop scene, then reads the player's commands from standard input, one a
/// line, and prints the round's state after each.
/// </summary>
public static class Program {

	public static void Main(string[] args)
	{
		ShopScene.Open(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
		Console.WriteLine(ShopScene.State());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			if (words[0] == "wait" && words.Length == 2) {
				Frames.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			} else if (words[0] == "click" && words.Length == 2) {
				if (!ShopScene.Click(words[1])) {
					Console.WriteLine("no active, interactable button " + words[1]);
				}
			} else if (words[0] == "drop" && words.Length == 2 && ShopScene.shop != null) {
				ShopScene.Drop(words[1]);
			} else {
				Console.WriteLine("commands: wait SECONDS, click NAME, drop PATH (in the shop)");
				continue;
			}
			Console.WriteLine(ShopScene.State());
		}
	}
}
