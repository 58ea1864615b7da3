// The rules the game's play rests on, with their branches, played through the host.
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// Plays a level from the menu through both end points, leaving the game on the level complete
	/// page.
	/// </summary>
	void CompleteLevel(int level)
	{
		StartLevel(level);
		Drive("EndPoint1", 1.5f);
		Drive("EndPoint2", 6);
	}

	[Fact]
	public void DailyBonusStreakExtendsHoldsAndResets()
	{
		// A last claim yesterday with two days counted continues the streak to Day3, which pays
		// 1500.
		PlayerPrefs.SetString("CheckDailyBonus", DateTime.Today.AddDays(-1).ToString());
		PlayerPrefs.SetInt("CheckDailyBonusDays", 2);
		PlayerPrefs.SetInt("IsDailyBonusClaimed", 1);
		GameHost.Launch();
		Wait(6);
		Assert.True(Find("Day3").transform.GetChild(0).gameObject.activeSelf);
		Tap("Claim");
		Assert.Equal(100 + 1500, StaticVariables.iTotalCoins);

		// A second launch on the same day shows no popup.
		GameHost.Launch();
		Wait(6);
		Assert.False(PageShown("DailyBonus"));

		// With six days counted, the count becomes 7, the Day6 mark shows, and the claim pays
		// 7500, taking 1600 to 9100.
		PlayerPrefs.SetString("CheckDailyBonus", DateTime.Today.AddDays(-1).ToString());
		PlayerPrefs.SetInt("CheckDailyBonusDays", 6);
		GameHost.Launch();
		Wait(6);
		Assert.Equal(7, PlayerPrefs.GetInt("CheckDailyBonusDays"));
		Assert.True(Find("Day6").transform.GetChild(0).gameObject.activeSelf);
		Tap("Claim");
		Assert.Equal(1600 + 7500, StaticVariables.iTotalCoins);

		// A three day gap resets the streak to Day1, which pays 500.
		PlayerPrefs.SetString("CheckDailyBonus", DateTime.Today.AddDays(-3).ToString());
		GameHost.Launch();
		Wait(6);
		Assert.True(Find("Day1").transform.GetChild(0).gameObject.activeSelf);
		Tap("Claim");
		Assert.Equal(9100 + 500, StaticVariables.iTotalCoins);
	}

	[Fact]
	public void TruckShortOfTheLevelsRequirementIsStopped()
	{
		// Level 4 needs the second truck; playing it with the first stays in the menu scene and
		// shows the restriction until OK.
		StaticVariables.iUnlockedLevels = 4;
		Launch();
		ToTrucks(4);
		Tap("Play", 1);
		Assert.Equal("MenuScene", UnityPlayer.sceneName);
		Assert.True(PageShown("Restriction"));
		Assert.Equal("Required 2nd Truck to play selected Level", TextOf("RestrictionText"));
		Tap("OK", 0.1f);
		Assert.False(PageShown("Restriction"));
	}

	[Fact]
	public void WatchedVideosCountTowardsTruckTwo()
	{
		Launch();
		ToTrucks();
		Tap("Next", 0.1f);
		// Each video lowers the count shown; the third unlocks truck two and brings back Play.
		Tap("VideoPurchase", 0.1f);
		Tap("VideoPurchase", 0.1f);
		Assert.Equal("Watch 1 Videos\nto unlock", TextOf("txt_VideoCount"));
		Assert.Equal("10000", StaticVariables.strUnlockedVehicles);
		Tap("VideoPurchase", 0.1f);
		Assert.Equal("11000", StaticVariables.strUnlockedVehicles);
		Assert.True(Shown("Play"));
	}

	[Fact]
	public void EachSocialPagePaysOnceAndItsButtonStaysHidden()
	{
		Launch();
		ToTrucks();
		Tap("Free");
		// Each of the four pages pays 500 once, 2100 in all; a repeated call for the Insta page
		// pays nothing, and after a relaunch only the unpaid buttons remain.
		foreach (string page in new[] { "FreeCashLike", "FreeCashInsta", "FreeCashTweet", "FreeCashYoutube" })
			Tap(page, 1.5f);
		Assert.Equal(100 + 4 * 500, StaticVariables.iTotalCoins);
		ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.FreeCash_Insta);
		Assert.Equal(2100, StaticVariables.iTotalCoins);
		Launch();
		ToTrucks();
		Tap("Free");
		Assert.Contains("buttons: FreeCashVideo FreeCash MoreGames Back", Screen);
	}

	[Fact]
	public void RateAndSharePopupsOnlyOnTheirLevelsUntilDone()
	{
		// With three levels unlocked, completing level 1 does not raise the count.
		StaticVariables.iUnlockedLevels = 3;
		Launch();
		CompleteLevel(1);
		Assert.Equal(3, StaticVariables.iUnlockedLevels);
		Tap("Next", 2);
		Assert.False(PageShown("RatePopup") || PageShown("SharePopup"));
		Wait(5);
		// The rate popup follows level 2 and the share popup follows level 3; ShareNo lets the
		// share popup return, while RateYes or ShareYes stops its popup for good.
		CompleteLevel(2);
		Tap("Next", 2);
		Assert.True(PageShown("RatePopup"));
		Assert.Equal("Enjoying the game? Rate us 5 stars!", TextOf("RateDescription"));
		Tap("RateYes", 5);
		Assert.True(AdsManager.Instance.IsRated);
		Assert.Equal(eGAMESTATE.LevelSelection, State);
		CompleteLevel(2);
		Tap("Next", 2);
		Assert.False(PageShown("RatePopup"));
		Wait(5);
		CompleteLevel(3);
		Tap("Next", 2);
		Assert.True(PageShown("SharePopup"));
		Tap("ShareNo", 5);
		CompleteLevel(3);
		Tap("Next", 2);
		Tap("ShareYes", 5);
		Assert.True(AdsManager.Instance.IsShared);
		CompleteLevel(3);
		Tap("Next", 2);
		Assert.False(PageShown("SharePopup"));
	}

	[Fact]
	public void RewardsAreCappedOnTheLastLevel()
	{
		// On the last level with truck 5, completing pays 2000 without raising the unlocked
		// levels, and a fail pays 750, for 2850 in all.
		StaticVariables.iUnlockedLevels = 15;
		StaticVariables.strUnlockedVehicles = "11111";
		StaticVariables.iSelectedVehicle = 5;
		Launch();
		CompleteLevel(15);
		Assert.Equal("Truck5", UnityEngine.Object.FindObjectOfType<TruckController>().name);
		Assert.Equal("2000", TextOf("txt_RewardVal"));
		Assert.Equal(15, StaticVariables.iUnlockedLevels);
		Tap("Retry", 6);
		Tap("Play", 1);
		Drive("Hills", 5);
		Assert.Equal("750", TextOf("txt_RewardVal"));
		Assert.Equal(100 + 2000 + 750, StaticVariables.iTotalCoins);
	}

	[Fact]
	public void AtMostThreeContinues()
	{
		// Each of the first three crashes offers a continue; the fourth goes straight to level
		// fail.
		Launch();
		StartLevel();
		Drive("ResetPoint1", 0.1f);
		for (int i = 0; i < 3; i++)
		{
			Drive("Hills");
			Assert.True(PageShown("Resume"));
			Tap("ResumeVideo", 1);
		}
		Drive("Hills", 5);
		Assert.False(PageShown("Resume"));
		Assert.Equal(eGAMESTATE.LevelFail, State);
	}
}
