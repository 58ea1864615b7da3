using UnityEngine;

public enum eBUTTON_CALL_STATE
{
	None,
	SignIn,
	ShowLeaderboard,
	ShowAchievement,
	SubmitScore,
	CoinVideoAds,
	RewardVideoAds,
	ShopVideoAds,
	CharacterUnlockVideoAds,
	ResumeVideoAds,
	UnlockAllLevels,
	UnlockAllUpgrades,
	UnlockAllLevelsAndUpgrades,
	CoinPack1,
	CoinPack2,
	CoinPack3,
	CoinPack4,
	CoinPack5,
	Discount,
	Rate,
	MoreGames,
	FBLike,
	FBShare,
	WhatsAppShare,
	PromoCode,
	FreeCash_FB,
	FreeCash_Insta,
	FreeCash_twitter,
	FreeCash_Youtube
}

public enum eADS_STATE
{
	Menu,
	GamePlay,
	LevelComplete,
	LevelFailed
}

public enum eVIDEO_ADS_STATE
{
	CharacterUnlock,
	ResumeGame,
	DoubleReward,
	FreeCashVideo
}

/// <summary>
/// The one door from the game to MyAdsManager, and through it to ads, billing, Play Games and
/// sharing. It keeps the state and callback of the last call, and hands that state back to the
/// callback once the video is watched, the purchase is paid or the share is shown.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;

	public delegate void ExternalInterfaceCallBack(eBUTTON_CALL_STATE mState);

	eBUTTON_CALL_STATE mCurrentState;
	ExternalInterfaceCallBack mCallBack;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void OnExternalCallFromGame(eBUTTON_CALL_STATE mState, ExternalInterfaceCallBack mCall = null)
	{
		mCurrentState = mState;
		mCallBack = mCall;

		switch (mState)
		{
			case eBUTTON_CALL_STATE.CoinVideoAds: MyAdsManager.myScript.Call_RewardVideo(RewardType.Coins); break;
			case eBUTTON_CALL_STATE.CharacterUnlockVideoAds: MyAdsManager.myScript.Call_RewardVideo(RewardType.Unlock); break;
			case eBUTTON_CALL_STATE.ResumeVideoAds: MyAdsManager.myScript.Call_RewardVideo(RewardType.WatchToResume); break;
			case eBUTTON_CALL_STATE.RewardVideoAds: MyAdsManager.myScript.Call_RewardVideo(RewardType.DoubleReward); break;
			case eBUTTON_CALL_STATE.ShopVideoAds: MyAdsManager.myScript.Call_RewardVideo(RewardType.FreeCashVideo); break;

			// Product indices: 0 levels, 1 trucks, 2 both, 3-7 coin packs 1-5, 8 discount.
			case eBUTTON_CALL_STATE.UnlockAllLevels: MyAdsManager.myScript.Call_PuchaseCheck(0); break;
			case eBUTTON_CALL_STATE.UnlockAllUpgrades: MyAdsManager.myScript.Call_PuchaseCheck(1); break;
			case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades: MyAdsManager.myScript.Call_PuchaseCheck(2); break;
			case eBUTTON_CALL_STATE.CoinPack1:
			case eBUTTON_CALL_STATE.CoinPack2:
			case eBUTTON_CALL_STATE.CoinPack3:
			case eBUTTON_CALL_STATE.CoinPack4:
			case eBUTTON_CALL_STATE.CoinPack5:
				MyAdsManager.myScript.Call_PuchaseCheck(3 + (mState - eBUTTON_CALL_STATE.CoinPack1));
				break;
			case eBUTTON_CALL_STATE.Discount: MyAdsManager.myScript.Call_PuchaseCheck(8); break;

			case eBUTTON_CALL_STATE.Rate: MyAdsManager.myScript.Native_Rate(); break;
			case eBUTTON_CALL_STATE.MoreGames: MyAdsManager.myScript.Check_MoreGamesLink(); break;
			case eBUTTON_CALL_STATE.FBLike: MyAdsManager.myScript.Call_FBLike(); break;
			case eBUTTON_CALL_STATE.FBShare: FBShare(); break;
			case eBUTTON_CALL_STATE.WhatsAppShare: WhatsAppShare(); break;
			case eBUTTON_CALL_STATE.PromoCode: MyAdsManager.myScript.ShowPromoPopup(getStringForPopUps(mState)); break;

			case eBUTTON_CALL_STATE.FreeCash_FB:
			case eBUTTON_CALL_STATE.FreeCash_Insta:
			case eBUTTON_CALL_STATE.FreeCash_twitter:
			case eBUTTON_CALL_STATE.FreeCash_Youtube:
				OnFreeCashPage(mState);
				break;
		}
	}

	/// <summary>
	/// Opens the social page and gives iCoin_Free the first time only; the claim is kept under the
	/// state's name, which getSocialButtonStatus reads.
	/// </summary>
	void OnFreeCashPage(eBUTTON_CALL_STATE mState)
	{
		if (mState == eBUTTON_CALL_STATE.FreeCash_FB)
			MyAdsManager.myScript.Call_FBLike();
		else if (mState == eBUTTON_CALL_STATE.FreeCash_Insta)
			Application.OpenURL("https://www.instagram.com/");
		else if (mState == eBUTTON_CALL_STATE.FreeCash_twitter)
			Application.OpenURL("https://twitter.com/");
		else
			Application.OpenURL("https://www.youtube.com/");

		if (!getSocialButtonStatus(mState))
		{
			PlayerPrefs.SetInt(mState.ToString(), 1);
			MyAdsManager.myScript.Add_Coins(StaticVariables.iCoin_Free);
			ShowToastMsg("Congratulations you got " + StaticVariables.iCoin_Free + " Coins..");
		}
	}

	void FBShare()
	{
		MyAdsManager.myScript.Native_Share();
		ReturnToGame();
	}

	void WhatsAppShare()
	{
		MyAdsManager.myScript.Native_Share(StaticVariables.iSelectedLevel);
		ReturnToGame();
	}

	void ReturnToGame()
	{
		if (mCallBack != null)
			mCallBack(mCurrentState);
	}

	public void OnVideoAdsViewSuccess(eVIDEO_ADS_STATE mState)
	{
		ReturnToGame();
	}

	/// <summary>
	/// A paid purchase.
	/// </summary>
	public void OnReturn(eBUTTON_CALL_STATE mState, string sMessage)
	{
		ReturnToGame();
	}

	public void OnAdsRelatedCalls(eADS_STATE mState, int iLevel)
	{
		switch (mState)
		{
			case eADS_STATE.Menu: MyAdsManager.myScript.MenuAd(iLevel); break;
			case eADS_STATE.GamePlay: MyAdsManager.myScript.IngameAd(iLevel); break;
			case eADS_STATE.LevelComplete: MyAdsManager.myScript.LevelCompAd(iLevel); break;
			case eADS_STATE.LevelFailed: MyAdsManager.myScript.LevelFailAd(iLevel); break;
		}
	}

	public void OnPGSRelatedCalls(eBUTTON_CALL_STATE mState, int iScore = 0)
	{
		switch (mState)
		{
			case eBUTTON_CALL_STATE.SignIn: MyAdsManager.myScript.Call_Authenticate(); break;
			case eBUTTON_CALL_STATE.ShowLeaderboard: MyAdsManager.myScript.Call_LbShow(); break;
			case eBUTTON_CALL_STATE.ShowAchievement: MyAdsManager.myScript.Call_AchShow(); break;
			case eBUTTON_CALL_STATE.SubmitScore: MyAdsManager.myScript.Push_LB(iScore); break;
		}
	}

	/// <summary>
	/// True when the level is one of the ad config's rate (or share) levels and the player has not
	/// rated (or shared) yet.
	/// </summary>
	public bool getRateShareStatus(eBUTTON_CALL_STATE mState, int iLevel)
	{
		if (mState == eBUTTON_CALL_STATE.Rate)
			return AdsManager.Instance.rateLevels.Contains(iLevel) && !AdsManager.Instance.IsRated;
		return AdsManager.Instance.shareLevels.Contains(iLevel) && !AdsManager.Instance.IsShared;
	}

	public string getStringForPopUps(eBUTTON_CALL_STATE mState)
	{
		switch (mState)
		{
			case eBUTTON_CALL_STATE.Rate: return "Enjoying the game? Rate us 5 stars!";
			case eBUTTON_CALL_STATE.FBShare: return "Share the game with your friends!";
			case eBUTTON_CALL_STATE.Discount: return "Unlock all levels and trucks at a special price!";
			case eBUTTON_CALL_STATE.PromoCode: return "Try our other games for free!";
		}
		return string.Empty;
	}

	/// <summary>
	/// The price MyAdsManager caches under the product's id, or "Buy" until one is cached.
	/// </summary>
	public string getStringForBuyButtons(int iProduct)
	{
		return PlayerPrefs.GetString(AdsManager.Instance.productIds[iProduct].id, "Buy");
	}

	/// <summary>
	/// True when the button's job is done: the page claimed, the game rated, the player signed in;
	/// for Discount, whether the discount popup is due.
	/// </summary>
	public bool getSocialButtonStatus(eBUTTON_CALL_STATE mState)
	{
		switch (mState)
		{
			case eBUTTON_CALL_STATE.Rate: return AdsManager.Instance.IsRated;
			case eBUTTON_CALL_STATE.SignIn: return PlayGameServicesHandler.Instance.IsSignedIn;
			case eBUTTON_CALL_STATE.Discount: return MyAdsManager.myScript.Check_DiscountPopUp();
		}
		return PlayerPrefs.GetInt(mState.ToString()) == 1;
	}

	public void ShowToastMsg(string sMessage)
	{
		MyAdsManager.myScript.ShowToastMsg(sMessage);
	}

	public void OnSignedInResponse()
	{
		if (MenuPageHandler.Instance)
			MenuPageHandler.Instance.OnSignedInResponse();
	}

	public void OnSignedOutResponse()
	{
		if (MenuPageHandler.Instance)
			MenuPageHandler.Instance.OnSignedOutResponse();
	}
}
