/*
 * Acts as one MonoBehaviour entry point that game code calls for ads, rewarded videos, in-app
 * purchases, leaderboards, achievements, rate and share prompts, and toasts. Most requests go on
 * to AdsManager.Instance, PlayGameServicesHandler.Instance, Purchaser.Instance or
 * ExternalInterfaceHandler.Instance, and most public methods return early when AdsManager.Instance
 * is absent. Awake publishes the component through the static myScript and subscribes to the Play
 * Games sign-in event, which OnDestroy removes again. Rate and share prompts are scheduled with
 * Invoke by method name and check AdsManager state again when they fire. Discount-offer state
 * lives in PlayerPrefs plus a static once-per-session flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MyAdsManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to whichever instance woke last; other code reaches this component through it.
	/// </summary>
	public static MyAdsManager myScript;

	public enum PopUpTypes
	{
		Native = 0,
		Design =  1
	}

	/// <summary>
	/// Chooses the prompt that CallRateAfterDelay and CallShareAfterDelay show; only Native opens a
	/// dialog, and Design does nothing.
	/// </summary>
	public PopUpTypes PopUpType;

	public enum eProfile
	{
		Integer = 0,
		OBMENO = 1,
		Caltavo = 2
	}

	public eProfile Profile;

    /// <summary>
    /// The PlayerPrefs key that is set once the discount is bought.
    /// </summary>
    public static string strDiscountPurchased = "UOTT_DiscountPurchased";
    /// <summary>
    /// Static, so it keeps its value across scene loads for the whole run and limits
    /// Check_DiscountPopUp to one real evaluation per session.
    /// </summary>
    public static bool Is_OnlyOnce;

	void Awake()
	{
		myScript = this;
        // The static event holds a reference to this instance, so OnDestroy must unsubscribe to
        // stop calls into a destroyed component.
        PlayGameServicesHandler.PlayGamesSignInEvent += AuthenticationResponse;
	}

	void OnDestroy()
	{
		PlayGameServicesHandler.PlayGamesSignInEvent -= AuthenticationResponse;
	}

	void Start ()
	{
	}

	void Call_GPAuthenticate(){
        if (!AdsManager.Instance) { return; }
        Debug.Log("Login checking");
    }

    public void Call_Authenticate()
    {
        if (!AdsManager.Instance) { return; }
        PlayGameServicesHandler.Instance.PlayGamesButtonClick();
    }

	public void ShowGPlusBtn()
	{
        if (AdsManager.Instance) { return; }
		Debug.Log ("GPlusButtonHandler");
	}

	public void HideGPlusBtn()
	{
        if (!AdsManager.Instance) { return; }
	}

	public void Call_AchShow()
	{
        if (!AdsManager.Instance) { return; }
        PlayGameServicesHandler.Instance.ShowAcheivements();
	}

	public void Call_LbShow()
	{
        if (!AdsManager.Instance) { return; }
        PlayGameServicesHandler.Instance.ShowLeaderBoard(null);
	}

	public void AchievementSubmit(int id)
	{
        if (!AdsManager.Instance) { return; }
        PlayGameServicesHandler.Instance.UnlockAchievement(id);
	}

	public void Push_LB(int score)
	{
        PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(score, null);
    }

    /// <summary>
    /// Long overload of Push_LB; it passes the same null second argument as the int version.
    /// </summary>
    public void Push_LB(long score)
    {
        PlayGameServicesHandler.Instance.PushScoreToLeaderBoard(score, null);
    }


    /// <summary>
    /// Handler for PlayGamesSignInEvent; true goes to OnSignedInResponse and false to
    /// OnSignedOutResponse.
    /// </summary>
    public void AuthenticationResponse(bool isLogIn)
    {
        if (isLogIn)
        {
            ExternalInterfaceHandler.Instance.OnSignedInResponse();
        }
        else
        {
            ExternalInterfaceHandler.Instance.OnSignedOutResponse();
        }

    }

	public enum AppsFlyerStates
	{
		None = 0,
		InAppSucces,
		InAppFail,
		LC,
		LF,
		AchUnlocked
	}

	#region ADVERTISEMENT

	public void MenuAd(int CurrentLevel)
	{
        // Here the platform is checked before the instance, the reverse of IngameAd; on platforms
        // other than Android both methods do nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!AdsManager.Instance) { return; }

            if (AdsManager.Instance != null)
                AdsManager.Instance.SetStatus(ReachedPage.Menu, CurrentLevel);
        }

	}

	public void IngameAd(int CurrentLevel)
	{
        if (!AdsManager.Instance) { return; }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (AdsManager.Instance != null)
                AdsManager.Instance.SetStatus(ReachedPage.InGame, CurrentLevel);
        }

	}

	public void LevelCompAd(int CurrentLevel)
	{
        if (!AdsManager.Instance) { return; }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (AdsManager.Instance != null)
                AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay, CurrentLevel);

            ShowGPlusBtn();
        }
	}

	public void LevelFailAd(int CurrentLevel)
	{
        if (!AdsManager.Instance) { return; }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (AdsManager.Instance != null)
                AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelFail, AdsManager.Instance.levelFailAdDelay, CurrentLevel);

            ShowGPlusBtn();
        }
	}
		
	public void Call_RewardVideo(RewardType _videotype)
	{
        if (!AdsManager.Instance) { return; }
        AdsManager.Instance.ShowRewardedVideo(_videotype);
    }

	/// <summary>
	/// Maps integer codes to RewardType: 0 Coins, 1 Unlock, 2 WatchToResume, 3 DoubleReward, 4
	/// FreeCashVideo; any other value shows no video.
	/// </summary>
	public void Call_RewardVideo(int _videotype)
	{
        if (!AdsManager.Instance) { return; }
        switch (_videotype)
        {
            case 0:
                AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
                break;

            case 1:
                AdsManager.Instance.ShowRewardedVideo(RewardType.Unlock);
                break;

            case 2:
                AdsManager.Instance.ShowRewardedVideo(RewardType.WatchToResume);
                break;

            case 3:
                AdsManager.Instance.ShowRewardedVideo(RewardType.DoubleReward);
                break;

            case 4:
                AdsManager.Instance.ShowRewardedVideo(RewardType.FreeCashVideo);
                break;
        }
    
	}

	public void VideoSucces_WatchandEarn()
	{
		// Adds 500 coins through Add_Coins, then queues a toast with zero delay.
		Add_Coins (500);
		ShowToastMsg ("Congratulations you got 500 Coins..");
	}

	public void VideoSucces_UpgradeUnlock()
	{
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(eVIDEO_ADS_STATE.CharacterUnlock);
    }

	public void VideoSucces_ResumeGame()
	{
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(eVIDEO_ADS_STATE.ResumeGame);
    }

	public void VideoSucces_DoubleReward()
	{
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(eVIDEO_ADS_STATE.DoubleReward);
    }

    public void VideoSucces_FreeCashVideo()
    {
        ExternalInterfaceHandler.Instance.OnVideoAdsViewSuccess(eVIDEO_ADS_STATE.FreeCashVideo);
    }

    #endregion

    #region INAPPS and GIFTS

    public void Call_PuchaseCheck(int _value){

        if (!AdsManager.Instance) { return; }
        Purchaser.Instance.BuyProductID(_value);
    }

	public void InAppSucces(int _inAppId){

        if (!AdsManager.Instance) { return; }
        // The last entry of productIds is treated as the discount product: with 5 ids, an _inAppId
        // of 4 writes "true" under strDiscountPurchased, after which Check_DiscountPopUp always
        // returns false.
        if (_inAppId == (AdsManager.Instance.productIds.Length-1))
        {
            PlayerPrefs.SetString(strDiscountPurchased, "true");
        }

        // Reports back with state None and an empty string whatever product was bought.
        ExternalInterfaceHandler.Instance.OnReturn(eBUTTON_CALL_STATE.None, string.Empty);
    }

	public void Set_InAppPrice(Text _text,int _idcount){


        if (!AdsManager.Instance) { return; }
        // Shows the string stored in PlayerPrefs under the product's id, or "Buy" when none is
        // stored; _idcount must be a valid index into productIds.
        _text.text  = PlayerPrefs.GetString (AdsManager.Instance.productIds[_idcount].id,"Buy");
	}

	public void InAppPacks_Succes(int CoinsCount){
	}

	public void UnlockAll_Levels(){
	}

	public void UnlockAll_Upgrades(){
	}

	/// <summary>
	/// Runs the upgrade unlock before the level unlock; both methods have empty bodies.
	/// </summary>
	public void UnlockAll_UpgradesnLevels(){
		UnlockAll_Upgrades ();
		UnlockAll_Levels ();
	}
		
	#endregion

	#region PROMOTION

	public void Check_MoreGamesLink()
	{
        if (!AdsManager.Instance) { return; }
        AdsManager.Instance.ShowMoreGames();
    }

    #endregion

	#region  CheckPopups

	public void CheckRate(int CurrentLevel, float Delay)
	{
        if (!AdsManager.Instance) { return; }
        // Each matching entry schedules its own Invoke, so a level listed twice in rateLevels gets
        // two delayed prompts.
        for (int i = 0; i < AdsManager.Instance.rateLevels.Count; i++)
		{
            if (AdsManager.Instance.rateLevels[i] == CurrentLevel)
			{
				// Invoke finds the method by its name string, so renaming CallRateAfterDelay makes
				// this call find nothing without a compile error.
				Invoke ("CallRateAfterDelay", Delay);
			}
		}
	}

	public void CheckShare(int CurrentLevel, float Delay)
	{

        if (!AdsManager.Instance) { return; }
        for (int i = 0; i < AdsManager.Instance.shareLevels.Count; i++)
		{
            if (AdsManager.Instance.shareLevels[i] == CurrentLevel)
			{
				Invoke ("CallShareAfterDelay", Delay);
			}
		}
	}

    private void CallRateAfterDelay()
    {
        // IsRated is read when the delay ends, not when the prompt was scheduled, so a rating
        // given during the delay stops the prompt.
        if (!AdsManager.Instance.IsRated)
        {
            if (PopUpType == PopUpTypes.Design)
            {
            }
            else if (PopUpType == PopUpTypes.Native)
            {
                Native_Rate();
            }
        }
    }

	private void CallShareAfterDelay()
	{
        // As with rating, IsShared is read only after the delay has passed.
        if (!AdsManager.Instance.IsShared)
        {
            if (PopUpType == PopUpTypes.Design)
            {
            }
            else if (PopUpType == PopUpTypes.Native)
            {
                Native_Share();
            }
        }
    }

    #endregion

    #region  SocialTables


    public void Call_FBLike()
    {
        if (!AdsManager.Instance) { return; }
        Application.OpenURL("https://www.facebook.com/mtsfreegames/");
    }

    public void Call_FbShare()
	{
        if (!AdsManager.Instance) { return; }

        // Reads the unlock string, which is "10000" when unset, and sets its third character to
        // '1' before saving; a stored string shorter than three characters makes the indexer
        // throw.
        string s = PlayerPrefs.GetString (StaticVariables.strVehiclesUnlocked, "10000");

        System.Text.StringBuilder sb=new System.Text.StringBuilder(s);
        sb[2]='1';
        s=sb.ToString();

        PlayerPrefs.SetString (StaticVariables.strVehiclesUnlocked, s);
        Debug.Log(s );

        // Truck selection is refreshed after the new unlock string is saved and before the share
        // opens.
        TruckSelectionHandler.Instance.SetSelectedTruck();

        FacebookHandler.Instance.Share();
    }

	#endregion

	#region  Tools
	public void ShowPromoPopup(string Description)
	{

        if (!AdsManager.Instance) { return; }
        AdsManager.Instance.ShowPromoPopup(Description);
    }

	public void Add_Coins(int _coins)
	{
		// Adds straight to the shared static total; a negative value subtracts, and nothing clamps
		// the result.
		StaticVariables.iTotalCoins += _coins;
		UpdateInGameCoinText ();
	}

	public int Get_Coins()
	{
		return StaticVariables.iTotalCoins;
	}
	#endregion

	#region  NativeStores

	public void Native_Share()
	{
        AdsManager.Instance.ShowShareDialog();
    }

	public void Native_Share(int _currentlevel)
	{
        AdsManager.Instance.ShowShareDialog(_currentlevel);
	}


	public void Native_Rate()
	{
        if (!AdsManager.Instance) { return; }
        AdsManager.Instance.ShowRateDialog();
    }

    #endregion

    #region  RateShareSelfAdmin

    public void ShowToastMsg(string _string)
	{
		// Zero-delay overload; the toast still goes through the coroutine.
		StartCoroutine (ShowToastMessage (_string,0f));
	}

	public void ShowToastMsg(string _string,float _delay)
	{
		StartCoroutine (ShowToastMessage (_string,_delay));
	}

	IEnumerator ShowToastMessage(string _string,float _delay)
	{
        // WaitForSeconds uses scaled time, so a positive delay does not elapse while
        // Time.timeScale is 0.
        yield return new WaitForSeconds(_delay);

        AdsManager.Instance.ShowToast(_string);
	}

	public void UpdateInGameCoinText()
	{
	}

	public void CheckInAppBtns()
	{
	}
		
	#endregion

	#region Social Media

#region discount inapp

[HideInInspector]
public bool Check_DiscountPopUp()
    {
        Debug.Log("VAL ::" + PlayerPrefs.GetInt("ISNEED_DISC"));

        // Once the key named by strDiscountPurchased exists, the offer is never shown again.
        if (!Is_OnlyOnce && !PlayerPrefs.HasKey(strDiscountPurchased))
        {
            // Set before the AdsManager check, so a first call made without AdsManager still uses
            // up this session's evaluation.
            Is_OnlyOnce = true;

            if (AdsManager.Instance)
            {
                // The stored flag flips on the first call of each session and persists, so the offer
                // shows every other session. Starting from no value (0), sessions return false, true,
                // false, true; later calls in a session return false.
                if (PlayerPrefs.GetInt("ISNEED_DISC") == 1)
                {
                    PlayerPrefs.SetInt("ISNEED_DISC", 0);

                    Debug.Log("TRUE1");
                    return true;

                }
                else
                {
                    PlayerPrefs.SetInt("ISNEED_DISC", 1);
                    Debug.Log("False 1");
                    return false;
                }
            }

            // Reached only when AdsManager.Instance is missing on the session's first evaluation.
            Debug.Log("FALSE 2");
            return false;
        }

        // Reached when this session has already evaluated the offer or the discount key exists.
        Debug.Log("FALSE 3");
        return false;

    }

    #endregion
#endregion
}
