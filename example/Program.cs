// The start: launches the game and plays Unity's part for a player on standard input.
// Commands, one a line: tap NAME, swipe left|right, drive NAME, wait SECONDS. The screen is
// printed after each; end of input quits.
using System;
using System.Globalization;

public static class Program
{
	public static void Main()
	{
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
				case "swipe": GameHost.Swipe(arg == "left"); break;
				case "drive": GameHost.Drive(arg); break;
				case "wait": GameHost.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				default: Console.WriteLine("commands: tap NAME, swipe left|right, drive NAME, wait SECONDS"); continue;
			}
			Console.WriteLine(GameHost.Screen());
		}
	}
}
