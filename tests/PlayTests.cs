// One test for each thing the game does for a player, played through the host.
using System;
using System.Linq;
using Fabric.Answers.Internal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts with PlayerPrefs cleared by the base constructor, so saved progress, sound and
/// purchase flags begin fresh, while static fields such as iTotalCoins set before a launch are what
/// that launch uses.
/// </summary>
public class PlayTests : GameTest
{
	[Fact]
	public void LaunchShowsLoadingThenTheMenu()
	{
		// GameHost.Launch is called directly rather than Launch(), so today's bonus stays
		// unclaimed; the loading page shows first, and the menu follows within six seconds with
		// 100 starting coins.
		GameHost.Launch();
		Assert.StartsWith("== LoadingPage", Screen);
		Wait(6);
		Assert.StartsWith("== MenuScene | state Menu | coins 100 | music MenuMusic", Screen);
		Assert.True(PageShown("Menu"));
		Assert.Equal(170, Find("obj_Title").transform.localPosition.y);
		Assert.Equal("Sign In", TextOf("SignInText"));
		Assert.Equal("Sound On", Any("SoundsText").GetComponent<Text>().text);
		Assert.Equal("100", TextOf("_CoinText"));
	}

	[Fact]
	public void DailyBonusPopsUpAndClaimPaysTheDay()
	{
		// Tapping Play 2.5 seconds after launch leaves the menu before the daily bonus appears, so
		// the popup never opens on this run.
		GameHost.Launch();
		Wait(2.5f);
		Tap("Play", 4);
		Assert.False(PageShown("DailyBonus"));
		Assert.Equal(eGAMESTATE.LevelSelection, State);
		// On a relaunch the popup is still hidden at 2.5 seconds but shown by 5.5, marking Day1.
		GameHost.Launch();
		Wait(2.5f);
		Assert.False(PageShown("DailyBonus"));
		Wait(3);
		Assert.True(PageShown("DailyBonus"));
		Assert.Contains("\nmarks: Day1\n", Screen);
		// Claim adds 500 to the 100 starting coins, giving 600, and records the claimed state as
		// 1.
		Tap("Claim");
		Assert.Equal(600, StaticVariables.iTotalCoins);
		Assert.False(PageShown("DailyBonus"));
		Assert.Equal(1, DailyBonusScript.i_DailyBonusClaimedState);
	}

	[Fact]
	public void LevelSelectionSwipesThroughLevels()
	{
		Launch();
		Tap("Play");
		Assert.Equal(eGAMESTATE.LevelSelection, State);
		Assert.Equal("01:10", TextOf("LevelTime"));
		Assert.Equal(": 1st", TextOf("TruckRequired"));
		// A swipe with true moves up one level; level 2 is still locked, so Play is dimmed to half
		// white and tapping it only logs that it does not respond.
		GameHost.Swipe(true);
		Wait(0.1f);
		Assert.Equal(2, StaticVariables.iSelectedLevel);
		Assert.Equal("01:20", TextOf("LevelTime"));
		Assert.Equal(Color.white * 0.5f, Find("Play").GetComponent<Image>().color);
		Tap("Play");
		Assert.Contains("Play does not respond", output.ToString());
		Assert.Equal(eGAMESTATE.LevelSelection, State);
		GameHost.Swipe(false);
		Wait(0.1f);
		// Back on the unlocked level 1, Play returns to green.
		Assert.Equal(Color.green, Find("Play").GetComponent<Image>().color);
		Tap("Back");
		Assert.Equal(eGAMESTATE.Menu, State);
	}

	[Fact]
	public void TruckSelectionShowsEachTruckAndItsWayToUnlock()
	{
		Launch();
		// Next pages through five trucks: the first is ready to play, the second unlocks with
		// three videos, the third by sharing, the fourth for 5000 coins, and the last shows 100
		// kmph with no further Next.
		ToTrucks();
		Assert.Equal(eGAMESTATE.VehicleSelection, State);
		Assert.Equal("60 kmph", TextOf("txt_TruckSpeed"));
		Assert.Equal("1000 gallons", TextOf("txt_TruckCapacity"));
		Assert.True(Shown("Play") && !Shown("Prev") && !Shown("obj_lock"));
		Tap("Next", 0.1f);
		Assert.True(Shown("obj_lock") && Shown("VideoPurchase") && !Shown("Play"));
		Assert.Equal("Watch 3 Videos\nto unlock", TextOf("txt_VideoCount"));
		Tap("Next", 0.1f);
		Assert.True(Shown("SharePurchase"));
		Tap("Next", 0.1f);
		Assert.True(Shown("BuyTruck"));
		Assert.Equal("5000", TextOf("txt_TruckCost"));
		Tap("Next", 0.1f);
		Assert.Equal("100 kmph", TextOf("txt_TruckSpeed"));
		Assert.False(Shown("Next"));
		// Paging onto locked trucks leaves iSelectedVehicle at 1.
		Assert.Equal(1, StaticVariables.iSelectedVehicle);
		Tap("Back");
		Assert.Equal(eGAMESTATE.LevelSelection, State);
	}

	[Fact]
	public void TrucksUnlockWithCoinsSharingAndPurchase()
	{
		// Set before launch so the 5000 coin truck can be bought: 6000 - 5000 leaves 1000.
		StaticVariables.iTotalCoins = 6000;
		Launch();
		ToTrucks();
		Tap("Next", 0.1f);
		Tap("Next", 0.1f);
		Tap("SharePurchase", 0.1f);
		// strUnlockedVehicles holds one character per truck in order, with 1 for unlocked; sharing
		// sets the third.
		Assert.Equal("10100", StaticVariables.strUnlockedVehicles);
		Tap("Next", 0.1f);
		Tap("BuyTruck", 0.1f);
		Assert.Equal(1000, StaticVariables.iTotalCoins);
		Assert.Equal("10110", StaticVariables.strUnlockedVehicles);
		Assert.Equal(4, StaticVariables.iSelectedVehicle);
		// Tapping the all-trucks offer changes nothing until OnPurchasePaid(1) reports the
		// payment, which unlocks every truck and hides the offer.
		Tap("UnlockAllTrucks", 0.1f);
		Assert.Equal("10110", StaticVariables.strUnlockedVehicles);
		Purchaser.Instance.OnPurchasePaid(1);
		Assert.Equal("11111", StaticVariables.strUnlockedVehicles);
		Assert.False(Shown("UnlockAllTrucks"));
	}

	[Fact]
	public void CoinShopOpensFromAPageAndGoesBackToIt()
	{
		Launch();
		Tap("Play");
		Tap("CoinShop");
		Assert.Equal(eGAMESTATE.Shop, State);
		Assert.Equal("5000", TextOf("txt_Coin1"));
		Assert.Equal("Buy", TextOf("txt_Buy1"));
		// The free video adds 1000 to the starting 100; product 7 then adds 110500.
		Tap("FreeVideo", 0.1f);
		Assert.Equal(1100, StaticVariables.iTotalCoins);
		Tap("Buy5", 0.1f);
		Purchaser.Instance.OnPurchasePaid(7);
		Assert.Equal(1100 + 110500, StaticVariables.iTotalCoins);
		// Back returns to the page the shop was opened from, here level selection.
		Tap("Back");
		Assert.Equal(eGAMESTATE.LevelSelection, State);
	}

	[Fact]
	public void StoreSellsLevelsAndTrucks()
	{
		Launch();
		Tap("Store");
		Assert.Equal(eGAMESTATE.Store, State);
		// Products are paid by index: 0 unlocks all 15 levels and 2 unlocks all trucks, each
		// hiding its own offer buttons.
		Tap("Levels", 0.1f);
		Assert.Equal(1, StaticVariables.iUnlockedLevels);
		Purchaser.Instance.OnPurchasePaid(0);
		Assert.Equal(15, StaticVariables.iUnlockedLevels);
		Assert.False(Shown("Levels"));
		Tap("All", 0.1f);
		Purchaser.Instance.OnPurchasePaid(2);
		Assert.Equal("11111", StaticVariables.strUnlockedVehicles);
		Assert.False(Shown("Trucks") || Shown("All"));
		// Opened from the store, the coin shop's Back leads to the store, and the store's Back to
		// the menu.
		Tap("CoinShop");
		Tap("Back");
		Assert.Equal(eGAMESTATE.Store, State);
		Tap("Back");
		Assert.Equal(eGAMESTATE.Menu, State);
	}

	[Fact]
	public void FreeCashPagePaysForTheSocialPagesAndVideo()
	{
		Launch();
		ToTrucks();
		Tap("Free");
		Assert.Equal(eGAMESTATE.FreeCash, State);
		// The like reward of 500 arrives after the link is opened and the 1.5 second wait, and its
		// button then hides; the video pays 1000 more.
		Tap("FreeCashLike", 1.5f);
		Assert.Contains("[Open URL] https://www.facebook.com/", output.ToString());
		Assert.Equal(600, StaticVariables.iTotalCoins);
		Assert.False(Shown("FreeCashLike"));
		Tap("FreeCashVideo", 0.1f);
		Assert.Equal(1600, StaticVariables.iTotalCoins);
		Tap("Back");
		// Back returns to truck selection, where Free was tapped.
		Assert.Equal(eGAMESTATE.VehicleSelection, State);
	}

	[Fact]
	public void SettingsTurnTheSoundOff()
	{
		Launch();
		Tap("Settings");
		Assert.Equal(eGAMESTATE.Settings, State);
		Assert.Equal("Sound On", TextOf("SoundsText"));
		// Sound off swaps the label and icon and mutes AudioListener; it survives a relaunch
		// because only the test constructor clears PlayerPrefs.
		Tap("Sounds", 0.5f);
		Assert.Equal("Sound Off", TextOf("SoundsText"));
		Assert.Equal("spr_SoundsOff", Find("SoundIcon").GetComponent<Image>().sprite.name);
		Assert.Equal(0f, AudioListener.volume);
		Tap("Promo", 0.1f);
		Assert.Contains("[Ad] promo: ", output.ToString());
		Tap("Back");
		Assert.Equal(eGAMESTATE.Menu, State);
		GameHost.Launch();
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void RatePopupsRateOnceAndHideTheButton()
	{
		Launch();
		Tap("Rate");
		Assert.True(PageShown("Rate1"));
		// RateNo just closes the first popup; RateYes moves on to the second, where Later leaves
		// IsRated false and only RateNow sets it and hides the Rate button.
		Tap("RateNo");
		Assert.False(PageShown("Rate1"));
		Assert.Equal(eGAMESTATE.Menu, State);
		Tap("Rate");
		Tap("RateYes");
		Assert.True(PageShown("Rate2") && !PageShown("Rate1"));
		Tap("RateLater");
		Assert.False(PageShown("Rate2"));
		Assert.False(AdsManager.Instance.IsRated);
		Tap("Rate");
		Tap("RateYes");
		Tap("RateNow");
		Assert.True(AdsManager.Instance.IsRated);
		Assert.False(PageShown("Rate2") || Shown("Rate"));
	}

	[Fact]
	public void DiscountPopupAlternatesUntilBought()
	{
		// The discount popup shows on every other launch: not on the first, on the second, not on
		// the third.
		Launch();
		Assert.False(PageShown("Discount"));
		Launch();
		Assert.True(PageShown("Discount"));
		Assert.Equal("Buy", TextOf("DiscountNewCost"));
		// After cancelling, coming back from settings does not reopen it in the same run.
		Tap("DiscountCancel");
		Assert.False(PageShown("Discount"));
		Tap("Settings");
		Tap("Back", 5);
		Assert.False(PageShown("Discount"));
		Launch();
		Assert.False(PageShown("Discount"));
		Launch();
		// Paying product 8 unlocks all levels and trucks and closes the popup, and the alternation
		// no longer brings it back on later launches.
		Tap("Discount", 0.1f);
		Assert.True(PageShown("Discount"));
		Purchaser.Instance.OnPurchasePaid(8);
		Wait(1);
		Assert.False(PageShown("Discount"));
		Assert.Equal(15, StaticVariables.iUnlockedLevels);
		Assert.Equal("11111", StaticVariables.strUnlockedVehicles);
		for (int i = 0; i < 2; i++)
		{
			Launch();
			Assert.False(PageShown("Discount"));
		}
	}

	[Fact]
	public void PlayGamesSignInLeaderboardAndAchievements()
	{
		Launch();
		// Sign-in toggles the label; starting a level logs achievement 0, and the signed-in state
		// holds after leaving the level through pause and Back.
		Tap("SignIn", 0.1f);
		Assert.Equal("Sign Out", TextOf("SignInText"));
		Tap("LB", 0.1f);
		Tap("Ach", 0.1f);
		Assert.Contains("[Play Games] leaderboard", output.ToString());
		Assert.Contains("[Play Games] achievements", output.ToString());
		StartLevel();
		Assert.Contains("[Play Games] achievement unlocked: 0", output.ToString());
		Tap("Pause");
		Tap("Back", 6);
		Assert.Equal("Sign Out", TextOf("SignInText"));
		Tap("SignIn", 0.1f);
		Assert.Equal("Sign In", TextOf("SignInText"));
	}

	[Fact]
	public void FreeCoinsVideoAndMoreGames()
	{
		Launch();
		// The menu's free cash button pays 500 at once and shows a toast.
		Tap("FreeCash", 0.1f);
		Assert.Equal(600, StaticVariables.iTotalCoins);
		Assert.Contains("[Toast] Congratulations you got 500 Coins..", output.ToString());
		Tap("Play");
		Tap("MoreGames", 0.1f);
		Assert.Contains("[Ad] more games", output.ToString());
	}

	[Fact]
	public void PlayALevelToItsEnd()
	{
		Launch();
		// Level 1 allows 01:10; after the waits the timer reads 01:05 and the accelerate hint has
		// faded to alpha 0.
		StartLevel();
		Assert.StartsWith("== UpHillTheme | state GamePlay | coins 100 | music GamePlayMusic", Screen);
		Assert.Equal("Level 1", TextOf("LevelNo"));
		Assert.Equal("Truck1", UnityEngine.Object.FindObjectOfType<TruckController>().name);
		Assert.Contains("AccelerateHint(alpha 1)", Screen);
		Wait(5);
		Assert.Equal(0f, Find("AccelerateHint").GetComponent<CanvasGroup>().alpha);
		Assert.True(PlayerPrefs.HasKey("INS_SHOW"));
		Assert.Equal("01:05", TextOf("txt_Timer"));
		// The first end point passes through state None for under a second, then play resumes with
		// the timer back at the full 01:10.
		Drive("EndPoint1", 0.5f);
		Assert.Equal(eGAMESTATE.None, State);
		Wait(1);
		Assert.Equal(eGAMESTATE.GamePlay, State);
		Assert.Equal("01:10", TextOf("txt_Timer"));
		// The second end point completes the level: a reward of 497 on top of 100 gives 597 coins,
		// level 2 unlocks, and the coin total is submitted as a score.
		Drive("EndPoint2", 6);
		Assert.Equal(eGAMESTATE.LevelComplete, State);
		Assert.Equal("01:10", TextOf("txt_TimeVal"));
		Assert.Equal("497", TextOf("txt_RewardVal"));
		Assert.Equal(597, StaticVariables.iTotalCoins);
		Assert.Equal(2, StaticVariables.iUnlockedLevels);
		Assert.Contains("[Play Games] score submitted: " + StaticVariables.iTotalCoins, output.ToString());
	}

	[Fact]
	public void LevelCompletePageButtons()
	{
		Launch();
		StartLevel();
		Drive("EndPoint1", 1.5f);
		Drive("EndPoint2", 6);
		int coins = StaticVariables.iTotalCoins;
		// The reward is the coins minus the starting 100, so 2X adds it once more, for example 597
		// becomes 1094, and the button hides.
		Tap("2X", 1);
		Assert.Equal(coins + (coins - 100), StaticVariables.iTotalCoins);
		Assert.False(Shown("2X"));
		Tap("Like", 0.1f);
		Tap("WhatsApp", 0.1f);
		Assert.Contains("[Ad] share dialog: level 1", output.ToString());
		Tap("Share", 0.1f);
		Assert.Contains("[Facebook] share", output.ToString());
		// Retry goes to truck selection; Next after a completed level returns to level selection
		// in the menu scene.
		Tap("Retry", 6);
		Assert.Equal(eGAMESTATE.VehicleSelection, State);
		Tap("Play", 1);
		Drive("EndPoint1", 1.5f);
		Drive("EndPoint2", 6);
		Tap("Next", 6);
		Assert.Equal("MenuScene", UnityPlayer.sceneName);
		Assert.Equal(eGAMESTATE.LevelSelection, State);
	}

	[Fact]
	public void CrashOffersAContinueFromTheResetPoint()
	{
		Launch();
		StartLevel();
		// Passing ResetPoint1 sets the continue point; a crash into Hills then offers a continue
		// showing 25.00 KM.
		Drive("ResetPoint1", 0.1f);
		Drive("Hills");
		Assert.Equal(eGAMESTATE.RetriveLevel, State);
		Assert.Equal("25.00 KM", TextOf("ResumeDescription"));
		// The video continue puts Truck1 back at z 500 with control restored; cancelling the offer
		// after a second crash fails the level.
		Tap("ResumeVideo", 1);
		Assert.Equal(eGAMESTATE.GamePlay, State);
		Assert.False(PageShown("Resume"));
		Assert.Equal(500, Find("Truck1").transform.position.z);
		Assert.True(Find("Truck1").GetComponent<RCC_CarControllerV3>().canControl);
		Drive("WaterProDaytime");
		Tap("ResumeCancel", 5);
		Assert.Equal(eGAMESTATE.LevelFail, State);
	}

	[Fact]
	public void TimeOutOffersThirtySeconds()
	{
		Launch();
		StartLevel();
		// Waiting past level 1's 70 seconds runs out the time; the video grants 30 seconds, which
		// read 00:29 after the one second wait.
		Wait(72);
		Assert.Equal(eGAMESTATE.RetriveLevel, State);
		Assert.Equal("Get extra 30secs", TextOf("ResumeDescription"));
		Tap("ResumeVideo", 1);
		Assert.Equal(eGAMESTATE.GamePlay, State);
		Assert.Equal("00:29", TextOf("txt_Timer"));
	}

	[Fact]
	public void LevelFailPage()
	{
		Launch();
		StartLevel();
		Wait(10);
		// Crashing after ten seconds fails the level with a reward of 168, taking coins from 100
		// to 268; product 0 unlocks all levels from this page as well.
		Drive("Hills", 5);
		Assert.Equal(eGAMESTATE.LevelFail, State);
		Assert.Equal("168", TextOf("txt_RewardVal"));
		Assert.Equal(268, StaticVariables.iTotalCoins);
		Tap("UnlockLevels", 0.1f);
		Purchaser.Instance.OnPurchasePaid(0);
		Assert.Equal(15, StaticVariables.iUnlockedLevels);
		Assert.False(Shown("UnlockLevels"));
		Tap("Back", 6);
		Assert.Equal(eGAMESTATE.Menu, State);
	}

	[Fact]
	public void PauseAndResume()
	{
		Launch();
		StartLevel();
		// Pausing takes control from the truck and stops the timer even while sound is toggled;
		// Resume passes through None before GamePlay returns with control.
		Tap("Pause");
		Assert.Equal(eGAMESTATE.Pause, State);
		Assert.False(Find("Truck1").GetComponent<RCC_CarControllerV3>().canControl);
		string time = TextOf("txt_Timer");
		Tap("Sounds", 0.5f);
		Assert.Equal("Sound Off", TextOf("SoundsText"));
		Assert.Equal(time, TextOf("txt_Timer"));
		Tap("Resume", 0.3f);
		Assert.Equal(eGAMESTATE.None, State);
		Wait(0.3f);
		Assert.Equal(eGAMESTATE.GamePlay, State);
		Assert.True(Find("Truck1").GetComponent<RCC_CarControllerV3>().canControl);
		Tap("Pause");
		// Retry from pause goes to truck selection.
		Tap("Retry", 6);
		Assert.Equal(eGAMESTATE.VehicleSelection, State);
	}

	[Fact]
	public void ButtonsBounceCoinsCountAndSoundsPlay()
	{
		Launch();
		GameObject button = Find("LB");
		// GameHost.Tap is used without Tap's wait so the bounce is caught mid-scale: above 1.05
		// after 0.06 seconds, back to 1 by 0.26.
		GameHost.Tap("LB");
		Wait(0.06f);
		Assert.True(button.transform.localScale.x > 1.05f);
		Wait(0.2f);
		Assert.Equal(1f, button.transform.localScale.x);
		Assert.Contains("[Sound] _ButtonSound", output.ToString());
		// The coin label follows iTotalCoins within a tenth of a second.
		StaticVariables.iTotalCoins = 250;
		Wait(0.1f);
		Assert.Equal("250", TextOf("_CoinText"));
		Assert.Equal(0.5f, Find("_BGSoundsource").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void FabricAnswersLogsThroughTheJavaSingleton()
	{
		// The log call is echoed to the console as the Java call it makes on the shared instance.
		new AnswersSharedInstanceJavaObject().Log("logCustom", new AnswersEventInstanceJavaObject("com.crashlytics.android.answers.CustomEvent", "LevelComplete"));
		Assert.Contains("[Java] com.crashlytics.android.answers.Answers.getInstance().logCustom(new com.crashlytics.android.answers.CustomEvent(LevelComplete))", output.ToString());
	}
}
