// Stand-in for the ad SDK's manager (persistent). It holds the ad config the ad server would send;
// interstitials, the rate and share dialogs, more games, promos and toasts are printed, and a
// rewarded video counts as watched and calls MyAdsManager back for its reward type.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ReachedPage { Menu, InGame, LevelComplete, LevelFail }

public enum RewardType { Coins, Unlock, WatchToResume, DoubleReward, FreeCashVideo }

public class AdsManager : MonoBehaviour
{
	[Serializable]
	public class Product
	{
		public string id;
		public Product(string id) { this.id = id; }
	}

	public static AdsManager Instance;

	// In the game's order: 0 unlock all levels, 1 unlock all trucks, 2 both, 3-7 coin packs 1-5, 8 discount.
	public Product[] productIds =
	{
		new Product("unlock_all_levels"), new Product("unlock_all_trucks"), new Product("unlock_all"),
		new Product("coin_pack_1"), new Product("coin_pack_2"), new Product("coin_pack_3"),
		new Product("coin_pack_4"), new Product("coin_pack_5"), new Product("discount_unlock_all")
	};
	public List<int> rateLevels = new List<int> { 2, 6, 10 };
	public List<int> shareLevels = new List<int> { 3, 8, 12 };
	public float levelCompleteAdDelay = 1f;
	public float levelFailAdDelay = 1f;

	public bool IsRated
	{
		get { return PlayerPrefs.GetInt("Ads_IsRated") == 1; }
		set { PlayerPrefs.SetInt("Ads_IsRated", value ? 1 : 0); }
	}

	public bool IsShared
	{
		get { return PlayerPrefs.GetInt("Ads_IsShared") == 1; }
		set { PlayerPrefs.SetInt("Ads_IsShared", value ? 1 : 0); }
	}

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SetStatus(ReachedPage page, int level)
	{
		Console.WriteLine("[Ad] interstitial: " + page + ", level " + level);
	}

	public void SetStatusWithDelay(ReachedPage page, float delay, int level)
	{
		Console.WriteLine("[Ad] interstitial after " + delay + "s: " + page + ", level " + level);
	}

	public void ShowRewardedVideo(RewardType type)
	{
		Console.WriteLine("[Ad] rewarded video watched: " + type);
		switch (type)
		{
			case RewardType.Coins: MyAdsManager.myScript.VideoSucces_WatchandEarn(); break;
			case RewardType.Unlock: MyAdsManager.myScript.VideoSucces_UpgradeUnlock(); break;
			case RewardType.WatchToResume: MyAdsManager.myScript.VideoSucces_ResumeGame(); break;
			case RewardType.DoubleReward: MyAdsManager.myScript.VideoSucces_DoubleReward(); break;
			case RewardType.FreeCashVideo: MyAdsManager.myScript.VideoSucces_FreeCashVideo(); break;
		}
	}

	public void ShowRateDialog()
	{
		Console.WriteLine("[Ad] rate dialog");
		IsRated = true;
	}

	public void ShowShareDialog()
	{
		Console.WriteLine("[Ad] share dialog");
		IsShared = true;
	}

	public void ShowShareDialog(int level)
	{
		Console.WriteLine("[Ad] share dialog: level " + level);
		IsShared = true;
	}

	public void ShowMoreGames() { Console.WriteLine("[Ad] more games"); }

	public void ShowPromoPopup(string description) { Console.WriteLine("[Ad] promo: " + description); }

	public void ShowToast(string message) { Console.WriteLine("[Toast] " + message); }
}
