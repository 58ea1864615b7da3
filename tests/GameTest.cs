// Drives the game through the host as a player would: launch, tap, swipe, drive, wait.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>Starts the app and waits for the menu; today's bonus is claimed unless asked.</summary>
	protected void Launch(bool bonusClaimed = true)
	{
		if (bonusClaimed)
		{
			PlayerPrefs.SetString("CheckDailyBonus", DateTime.Today.ToString());
			PlayerPrefs.SetInt(DailyBonusScript._dailyBonusDaysCount, 1);
			PlayerPrefs.SetInt("IsDailyBonusClaimed", 1);
		}
		GameHost.Launch();
		Wait(6);
	}

	protected void Wait(float seconds) { GameHost.Wait(seconds); }

	protected void Tap(string button, float wait = 3)
	{
		GameHost.Tap(button);
		Wait(wait);
	}

	protected string Screen { get { return GameHost.Screen(); } }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }

	protected static bool Shown(string name) { return Find(name) != null; }

	/// <summary>The object of that name, active or not.</summary>
	protected static GameObject Any(string name) { return GameHost.Objects().First(go => go.name == name); }

	protected static bool PageShown(string page) { return Scenes.pages.Any(p => p && p.name == page && p.activeInHierarchy); }

	/// <summary>From the menu or level selection: swiped to the level, then its truck page.</summary>
	protected void ToTrucks(int level = 1)
	{
		if (State == eGAMESTATE.Menu) Tap("Play");
		while (StaticVariables.iSelectedLevel != level)
		{
			GameHost.Swipe(StaticVariables.iSelectedLevel < level);
			Wait(0.1f);
		}
		Tap("Play", 5);
	}

	/// <summary>From the menu or level selection: plays the level with the selected truck.</summary>
	protected void StartLevel(int level = 1)
	{
		ToTrucks(level);
		Tap("Play", 1);
	}

	protected void Drive(string name, float wait = 3)
	{
		GameHost.Drive(name);
		Wait(wait);
	}

	protected static eGAMESTATE State { get { return StaticVariables.mGameState; } }
}
