// The start: launches the game and plays Unity's part for a player on standard input.
// Commands, one a line: tap NAME, swipe left|right, drive NAME, wait SECONDS. The screen is
// printed after each; end of input quits. PlayerPrefs are kept in PlayerPrefs.txt in the working
// directory between runs, as the phone keeps them; without that file the app is a fresh install.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		PlayerPrefs.KeepIn("PlayerPrefs.txt");
		GameHost.Launch();
		Console.WriteLine(GameHost.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "": continue;
				case "tap": GameHost.Tap(arg); break;
				case "swipe" when arg == "left" || arg == "right": GameHost.Swipe(arg == "left"); break;
				case "drive": GameHost.Drive(arg); break;
				case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds): GameHost.Wait(seconds); break;
				default: Console.WriteLine("commands: tap NAME, swipe left|right, drive NAME, wait SECONDS"); continue;
			}
			Console.WriteLine(GameHost.Screen());
		}
	}
}
