/*
 * Drives the menu scene as a set of pages (main menu, level and truck selection, coin shop, store,
 * settings, free cash, rate, daily bonus and discount), chosen by the shared
 * StaticVariables.mGameState. Each button passes its name to onButtonClick, which acts according
 * to the current state. To leave a page, the code sets the state to None, starts a close coroutine
 * and then a delayed show coroutine, and the show coroutine hands the target state to the new
 * page's entry animation. Purchases, ads and shares go through ExternalInterfaceHandler, whose
 * callback OnInAppReturn applies the reward to StaticVariables and then refreshes which unlock and
 * social buttons stay visible. While level selection is the active state, Update keeps the level
 * details and the Play button in step with the swipe control.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;


public class MenuPageHandler : MonoBehaviour
{
	/// <summary>
	/// Awake sets this reference, OnEnable restores it if empty, and OnDisable clears it, so it is
	/// null whenever this object is disabled.
	/// </summary>
	public static MenuPageHandler Instance;

	/// <summary>
	/// SetPlusButtonState hides this button on the shop and free cash pages and shows it on the
	/// menu and level pages; its parent must carry a ButtonClickAnimation.
	/// </summary>
	public GameObject obj_PlusButton;
    public GameObject obj_FreeCash;

	[Header("Pages:")]
	public GameObject obj_Menu;
	public GameObject obj_LevelSelection;
	public GameObject obj_Shop;
    public GameObject obj_DailyBonus;
	public GameObject obj_TruckSelection;
	public GameObject obj_FreeCashPage;
    public GameObject obj_Settings;
    public GameObject obj_Rate1;
    public GameObject obj_Rate2;
    public GameObject obj_Discount;
    public GameObject obj_Store;

	/// <summary>
	/// Records the page the coin shop was opened from, and the shop's Back button reopens that
	/// page. Opening Settings or Store also writes it, but their own Back buttons always return to
	/// the menu.
	/// </summary>
	eGAMESTATE mPrevState;
    public Text txt_SignInText;
    public Text txt_SoundsText;
    public Image Img_Sound;
    public Sprite spr_SoundsOn, spr_SoundsOff;

	[Header("STORE BUTTONS:")]
	public GameObject btn_UnlockLevels_Store;
    public GameObject btn_UnlockLevels;
	public GameObject btn_UnlockVehicles_Store;
    public GameObject btn_UnlockVehicles;
    public GameObject btn_UnlockAll;

	[Header("SOCIAL BUTTONS:")]
	public GameObject btn_Rate;
	public GameObject btn_FC_FB;
    public GameObject btn_FC_INSTA;
	public GameObject btn_FC_TWEET;
    public GameObject btn_FC_YOUTUBE;

	[Header("Level Selection :")]
	public LevelDetails[] _lvlObjects;
	public Text txt_LevelTime;
	public Text txt_TruckReq;
    /// <summary>
    /// Its currentValue is the zero-based index of the level on screen, read every frame by
    /// UpdateLevelDetails.
    /// </summary>
    public SwipeControl _ctrl;
	public GameObject obj_PlayBtn;
	public Text txt_RestrictionText;
	public GameObject obj_Restrction;

	[Header("DISCOUNT:")]
	public Text txt_DiscountDes;
	public Text txt_DiscountOldCost;
	public Text txt_DiscountNewCost;
    /// <summary>
    /// Last swipe index applied to the level labels. Starting at -1 means it differs from any valid
    /// index, so the first refresh always fills the labels.
    /// </summary>
    int currentVal = -1;
    /// <summary>
    /// Truck requirement of the level last shown, compared with StaticVariables.iSelectedVehicle
    /// when Play is pressed on the truck page. At -1, before any level has been shown, that check
    /// passes for any vehicle number of 0 or more.
    /// </summary>
    int RequiredTruck = -1;
    /// <summary>
    /// Counts the menu's openings and closings, so the popup check sees whether the menu was left.
    /// </summary>
    int iMenuVisit;

	void Awake()
    {
		// Assigned unconditionally, so whichever instance awakens last takes over the reference.
		Instance = this;

    }

	void OnEnable()
	{
		if(Instance == null)
		    Instance = this;
        // The stored sound status becomes the global listener volume, so a status of 1 plays at
        // full volume and 0 is silent.
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

	void OnDisable()
	{
		// Clears Instance whenever this object is disabled, whichever object the reference points
		// at.
		if(Instance)
		    Instance = null;
	}

	/// <summary>
	/// Switches the plus button and its parent's ButtonClickAnimation together. A parent without
	/// that component makes GetComponent return null, and setting enabled on it then throws.
	/// </summary>
	void SetPlusButtonState(bool Visibility)
	{
		obj_PlusButton.SetActive(Visibility);
		obj_PlusButton.transform.parent.GetComponent<ButtonClickAnimation>().enabled = Visibility;
	}

	/// <summary>
	/// Picks the first page from flags in StaticVariables: level selection wins over truck
	/// selection, and the main menu is the fallback. Setting the state to None first means clicks
	/// are ignored until a page's state is set again. After that it reports the menu to the ad
	/// handler along with the selected level, and syncs the unlock, social, sound and sign-in
	/// displays.
	/// </summary>
	void Start()
    {
		SoundsHandler.Instance.OnChangeBGSound(eBGSoundSource.Menu);
		StaticVariables.mGameState = eGAMESTATE.None;
        if(StaticVariables.b_isShowLevelSelection)
		    StartCoroutine(ShowLevelsPage());
        else if(StaticVariables.b_isShowCharacterSelection)
	        StartCoroutine(ShowTrucksPage());
        else
		    StartCoroutine(ShowMenuPage());
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.Menu,StaticVariables.iSelectedLevel);
		SetSocialButtonVisibility();
		SetUnlockButtonVisibility();
        checkForSoundButtons();
        CheckSignInState();
	}

	void Update()
	{
        // UpdateLevelDetails returns early when the swipe index has not changed, so calling it
        // every frame costs little.
        if (StaticVariables.mGameState == eGAMESTATE.LevelSelection)
        {
			UpdateLevelDetails();
        }
	}

	#region Botton_Click

	/// <summary>
	/// Every menu button calls this with its own name. The click sound always plays, but the action
	/// depends on the current state, so a name only works on the page whose state is active. There
	/// is no case for None, so clicks during page transitions do nothing, and an unmatched name
	/// does nothing.
	/// </summary>
	public void onButtonClick(string btnName)
	{
		SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.Button);
		switch (StaticVariables.mGameState) {
		// The daily bonus and discount popups enter with the Menu state, so their close and buy
		// buttons are handled in this case too. Here the menu closes at once and the next page
		// shows after 0.15 s.
		case eGAMESTATE.Menu:
			{
				if (btnName == "Play") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseMenuPage ());
					StartCoroutine (ShowLevelsPage (0.15f));
				} else if (btnName == "Settings") {
					mPrevState = eGAMESTATE.Menu;
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseMenuPage ());
					StartCoroutine (ShowSettingsPage (0.15f));
				} else if (btnName == "Store") {
					mPrevState = eGAMESTATE.Menu;
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseMenuPage ());
					StartCoroutine (ShowStorePage (0.15f));
				} else if (btnName == "SignIn") {
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls (eBUTTON_CALL_STATE.SignIn);
				} else if (btnName == "LB"){
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowLeaderboard);
				}
				else if(btnName == "Ach"){
					ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.ShowAchievement);
				} else if (btnName == "CoinShop") {
					mPrevState = eGAMESTATE.Menu;
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseMenuPage ());
					StartCoroutine (ShowShopPage (0.15f));
				} else if (btnName == "FreeCash") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds);
				} else if (btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
				} else if (btnName == "Rate") {
					// The rate popup opens over the menu without closing it, and ShowRate1Page
					// sets the state to None itself.
					StartCoroutine (ShowRate1Page ());
                } else if (btnName == "DailyBonusClose") {
                    StartCoroutine(CloseDailyBonusPage(0.25f));
                } else if (btnName == "DiscountCancel") {
                    StartCoroutine(CloseDiscountPage(0.25f));
                }else if (btnName == "Discount") {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Discount, new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
                }
            }
			break;

		case eGAMESTATE.LevelSelection:
			{
				// Play moves on to truck selection rather than starting the game. The truck page
				// is shown at 0.03 s, before the level page is hidden at 0.05 s.
				if (btnName == "Play") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseLevelsPage (0.05f));
					StartCoroutine (ShowTrucksPage (0.03f));
				} else if (btnName == "CoinShop") {
					mPrevState = eGAMESTATE.LevelSelection;
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseLevelsPage (0.05f));
					StartCoroutine (ShowShopPage (0.03f));
				} else if (btnName == "FreeCash") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds);
				} else if (btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
				} else if (btnName == "Back") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseLevelsPage (0.05f));
					StartCoroutine (ShowMenuPage (0.02f));
				} else if (btnName == "UnlockLevels") {
					// When OnInAppReturn handles this purchase the state is still LevelSelection,
					// so it also refreshes every level entry's lock status.
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllLevels, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				}
			}
			break;

		case eGAMESTATE.Shop:
			{
				if (btnName == "Buy1") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack1, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "Buy2") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack2, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "Buy3") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack3, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "Buy4") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack4, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "Buy5") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinPack5, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "FreeVideo") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.RewardVideoAds, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "FreeCash") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds);
				} else if (btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
				} else if (btnName == "Back") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseShopPage (0.05f));
					if (mPrevState == eGAMESTATE.Menu) {
						StartCoroutine (ShowMenuPage (0.02f));
					} else if (mPrevState == eGAMESTATE.LevelSelection) {
						StartCoroutine (ShowLevelsPage (0.03f));
                    } else if (mPrevState == eGAMESTATE.Settings) {
                        StartCoroutine(ShowSettingsPage(0.03f));
                    }
                    else if (mPrevState == eGAMESTATE.VehicleSelection) {
                        StartCoroutine(ShowTrucksPage(0.03f));
                    }
                    else if (mPrevState == eGAMESTATE.Store) {
                        StartCoroutine(ShowStorePage(0.03f));
                    }

                }
			}
			break;



		case eGAMESTATE.Store:
			{
				// Each unlock button here is hidden by SetUnlockButtonVisibility once its unlock
				// is complete. Back always returns to the menu, while CoinShop records Store so
				// that the shop's Back comes back here.
				if (btnName == "Levels") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllLevels, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "Trucks") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllUpgrades, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "All") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "FreeCash") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds);
				} else if (btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
				} else if (btnName == "Back") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseStorePage (0.05f));
					StartCoroutine (ShowMenuPage (0.02f));
                } else if (btnName == "CoinShop") {
                    mPrevState = eGAMESTATE.Store;
                    StaticVariables.mGameState = eGAMESTATE.None;
                    StartCoroutine(CloseStorePage(0.05f));
                    StartCoroutine(ShowShopPage(0.03f));
                }
			}
			break;


		case eGAMESTATE.VehicleSelection:
			{
				if (btnName == "Play") {
                    // Starts the game only if the selected vehicle number is at least the level's
                    // requirement. For example, a requirement of 2 with vehicle 1 shows the
                    // restriction text, while vehicle 2 or 3 proceeds. The scene name sits in a
                    // static field, which survives the LoadScene of the loading page.
                    if (RequiredTruck <= StaticVariables.iSelectedVehicle)
                    {
                        StaticVariables.mGameState = eGAMESTATE.None;
                        StaticVariables.sSceneToBeLoaded = "UpHillTheme";
                        SceneManager.LoadScene("LoadingPage");
                    }
                    else {
                        ShowRestriction();
                    }
				} else if (btnName == "CoinShop") {
					mPrevState = eGAMESTATE.VehicleSelection;
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseTrucksPage (0.05f));
					StartCoroutine (ShowShopPage (0.03f));
				} else if (btnName == "FreeCash") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds);
				} else if (btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
				} else if (btnName == "Back") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseTrucksPage (0.05f));
					StartCoroutine (ShowLevelsPage (0.02f));
				} else if (btnName == "BuyTruck") {
					// Buying and browsing trucks is delegated to TruckSelectionHandler's own
					// Instance.
					TruckSelectionHandler.Instance.OnBuy ();
				} else if (btnName == "VideoPurchase") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CharacterUnlockVideoAds, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "SharePurchase") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.FBShare, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
				} else if (btnName == "Next") {
					TruckSelectionHandler.Instance.OnNextClick ();
				} else if (btnName == "Prev") {
					TruckSelectionHandler.Instance.OnPrevClick ();
				} else if (btnName == "UnlockAllTrucks") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.UnlockAllUpgrades, new ExternalInterfaceHandler.ExternalInterfaceCallBack (OnInAppReturn));
                } else if (btnName == "Free") {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    StartCoroutine(CloseTrucksPage(0.05f));
                    StartCoroutine(ShowFreeCashPage(0.03f));
                } else if (btnName == "OK") {
                    // ShowRestriction does not change the state, so OK is still handled in this
                    // case.
                    CloseRestrction();
                }
			}
			break;



		case eGAMESTATE.FreeCash:
			{
				if (btnName == "FreeCash") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.CoinVideoAds);
				} else if (btnName == "MoreGames") {
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.MoreGames);
				} else if (btnName == "Back") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseFreeCashPage (0.05f));
					StartCoroutine (ShowTrucksPage (0.02f));
				} else if(btnName == "FreeCashLike") {
				    ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.FreeCash_FB);
				    // Visibility is rechecked one second later through Invoke, which finds the
				    // method by its name string. Renaming SetSocialButtonVisibility would silently
				    // stop these rechecks.
				    Invoke("SetSocialButtonVisibility", 1);
				} else if(btnName == "FreeCashInsta") {
				    ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.FreeCash_Insta);
				    Invoke("SetSocialButtonVisibility", 1);
				} else if(btnName == "FreeCashTweet") {
				    ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.FreeCash_twitter);
				    Invoke("SetSocialButtonVisibility", 1);
				} else if(btnName == "FreeCashYoutube") {
				    ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.FreeCash_Youtube);
				    Invoke("SetSocialButtonVisibility", 1);
                } else if (btnName == "FreeCashVideo") {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShopVideoAds, new ExternalInterfaceHandler.ExternalInterfaceCallBack(OnInAppReturn));
                }
            }
			break;
		

		case eGAMESTATE.Rate:
			{
				// RateYes moves on to the second rate popup. RateNo, RateNow and RateLater set the
				// state straight back to Menu, because the menu page stayed open beneath the
				// popup.
				if (btnName == "RateYes") {
					StaticVariables.mGameState = eGAMESTATE.None;
					StartCoroutine (CloseRate1Page ());
					StartCoroutine (ShowRate2Page (0.1f));
				} else if (btnName == "RateNo") {
					StaticVariables.mGameState = eGAMESTATE.Menu;
					StartCoroutine (CloseRate1Page ());
				} else if (btnName == "RateNow") {
					StaticVariables.mGameState = eGAMESTATE.Menu;
					// The popup closes after 0.5 s, but the rate call on the next line goes out at
					// once.
					StartCoroutine (CloseRate2Page (0.5f));
					ExternalInterfaceHandler.Instance.OnExternalCallFromGame (eBUTTON_CALL_STATE.Rate);
				} else if (btnName == "RateLater") {
					StaticVariables.mGameState = eGAMESTATE.Menu;
					StartCoroutine (CloseRate2Page ());
				}
            }
			break;

        case eGAMESTATE.Settings:
            {
                if (btnName == "FreeCash") {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.CoinVideoAds);
                } else if (btnName == "MoreGames") {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames);
                } else if (btnName == "Back") {
                    StaticVariables.mGameState = eGAMESTATE.None;
                    StartCoroutine(CloseSettingsPage(0.05f));
                    StartCoroutine(ShowMenuPage(0.02f));
                } else if (btnName == "CoinShop") {
                    mPrevState = eGAMESTATE.Settings;
                    StaticVariables.mGameState = eGAMESTATE.None;
                    StartCoroutine(CloseSettingsPage(0.05f));
                    StartCoroutine(ShowShopPage(0.03f));
                }
                else if (btnName == "Promo") {
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode);
                }
                else if (btnName == "Sounds") {
                    SoundsHandler.Instance.ChangeSoundState();
                    // After the toggle, the label is refreshed 0.1 s later through Invoke by name,
                    // reading StaticVariables.iSoundStatus.
                    Invoke("checkForSoundButtons", 0.1f);
                }
            }
            break;
		}
	}

    void checkForSoundButtons()
    {
        // Only a status of exactly 1 counts as on; any other value shows the off sprite and text.
        if (StaticVariables.iSoundStatus == 1) {
            Img_Sound.sprite = spr_SoundsOn;
            txt_SoundsText.text = "Sound On";
        }
        else {
            Img_Sound.sprite = spr_SoundsOff;
            txt_SoundsText.text = "Sound Off";
        }
    }
    /// <summary>
    /// Only the label changes. CheckSignInState calls this method or OnSignedOutResponse to match
    /// the status that ExternalInterfaceHandler reports.
    /// </summary>
    public void OnSignedInResponse()
    {
        txt_SignInText.text = "Sign Out";
    }

    public void OnSignedOutResponse()
    {
        txt_SignInText.text = "Sign In";
    }

    void CheckSignInState() {
        if (ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.SignIn))
            OnSignedInResponse();
        else
            OnSignedOutResponse();
    }

	/// <summary>
	/// Callback handed to ExternalInterfaceHandler, where mState names the request that completed.
	/// Coin cases add the configured amount to iTotalCoins: a pack worth 500 with 1000 held leaves
	/// 1500, and the amount is shown in a toast. Unlock cases write exactly the values that
	/// SetUnlockButtonVisibility tests for, so the two methods must change together. A state with
	/// no case skips the switch, but the refresh at the end still runs.
	/// </summary>
	public void OnInAppReturn(eBUTTON_CALL_STATE mState)
	{
		switch (mState) {
		case eBUTTON_CALL_STATE.CoinPack1: 
			{
				StaticVariables.iTotalCoins += StaticVariables.iCoin_Shop1;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, " + StaticVariables.iCoin_Shop1 + " Coins Added successfully!!");
			}
			break;

		case eBUTTON_CALL_STATE.CoinPack2: 
			{
				StaticVariables.iTotalCoins += StaticVariables.iCoin_Shop2;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, " + StaticVariables.iCoin_Shop2 + " Coins Added successfully!!");
			}
			break;

		case eBUTTON_CALL_STATE.CoinPack3: 
			{
				StaticVariables.iTotalCoins += StaticVariables.iCoin_Shop3;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, " + StaticVariables.iCoin_Shop3 + " Coins Added successfully!!");
			}
			break;

		case eBUTTON_CALL_STATE.CoinPack4: 
			{
				StaticVariables.iTotalCoins += StaticVariables.iCoin_Shop4;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, " + StaticVariables.iCoin_Shop4 + " Coins Added successfully!!");;
			}
			break;

		case eBUTTON_CALL_STATE.CoinPack5: 
			{
				StaticVariables.iTotalCoins += StaticVariables.iCoin_Shop5;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, " + StaticVariables.iCoin_Shop5 + " Coins Added successfully!!");;
			}
			break;

		case eBUTTON_CALL_STATE.ShopVideoAds: 
			{
				StaticVariables.iTotalCoins += StaticVariables.iCoin_ShopVideo;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, " + StaticVariables.iCoin_ShopVideo + " Coins Added successfully!!");;
			}
			break;
		
		case eBUTTON_CALL_STATE.UnlockAllUpgrades: 
			{
				// This literal must equal the one compared in SetUnlockButtonVisibility, or the
				// truck unlock buttons stay visible.
				StaticVariables.strUnlockedVehicles = "11111";
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, All Trucks Unlocked successfully!!");;
			}
			break;

		case eBUTTON_CALL_STATE.UnlockAllLevels: 
			{
				// Setting iUnlockedLevels equal to iTotalLevels is the exact condition
				// SetUnlockButtonVisibility checks for the level buttons.
				StaticVariables.iUnlockedLevels = StaticVariables.iTotalLevels;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, All Levels Unlocked successfully!!");
			}
			break;

		case eBUTTON_CALL_STATE.UnlockAllLevelsAndUpgrades: 
			{
				StaticVariables.iUnlockedLevels = StaticVariables.iTotalLevels;
				StaticVariables.strUnlockedVehicles = "11111";
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, All Levels & Trucks Unlocked successfully!!");;
			}
			break;

		case eBUTTON_CALL_STATE.Discount: 
			{
				// Grants the same unlocks as UnlockAllLevelsAndUpgrades and closes the discount
				// popup with no delay.
				StaticVariables.iUnlockedLevels = StaticVariables.iTotalLevels;
				StaticVariables.strUnlockedVehicles = "11111";
				StartCoroutine (CloseDiscountPage(0f));
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, All Levels & Trucks Unlocked successfully!!");;
			}
			break;
		
        case eBUTTON_CALL_STATE.RewardVideoAds: 
			{
				// Pays the same iCoin_ShopVideo amount as ShopVideoAds.
				StaticVariables.iTotalCoins += StaticVariables.iCoin_ShopVideo;
				ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, " + StaticVariables.iCoin_ShopVideo + " Coins Added successfully!!");;
			}
			break;
		

		case eBUTTON_CALL_STATE.FBShare: 
			{
				// Single-truck share and video rewards are applied by TruckSelectionHandler rather
				// than here.
				TruckSelectionHandler.Instance.onShareSuccess();
			}
			break;
			
		case eBUTTON_CALL_STATE.CharacterUnlockVideoAds:
			{
				TruckSelectionHandler.Instance.OnWatchVideoSuccess();
			}
			break;
	}
		// Both refreshes run after every callback, whatever the current state.
		SetUnlockButtonVisibility();
		SetSocialButtonVisibility();
	}

	/// <summary>
	/// Only hides buttons and never shows them again. Levels count as fully unlocked only when
	/// iUnlockedLevels equals iTotalLevels exactly: 12 of 12 hides both level buttons, while 11 of
	/// 12 leaves them visible. Unlock All hides only when both levels and trucks are complete.
	/// </summary>
	void SetUnlockButtonVisibility()
	{
		bool b_isLevelUnlocked = false;
		bool b_isTrucksUnlocked = false;

		if (StaticVariables.strUnlockedVehicles == "11111")
			b_isTrucksUnlocked = true;

		if(StaticVariables.iUnlockedLevels == StaticVariables.iTotalLevels)
			b_isLevelUnlocked = true;

		if (b_isLevelUnlocked)
        {
            btn_UnlockLevels.SetActive(false);
			btn_UnlockLevels_Store.SetActive(false);
			// Level entries refresh their lock display only while level selection is active; in
			// other states this method leaves them untouched.
			if (StaticVariables.mGameState == eGAMESTATE.LevelSelection) {
				foreach(LevelDetails Level in _lvlObjects)
				{
					Level.UnlockStatus();
				}
            }
		}

		if (b_isTrucksUnlocked)
        {
            btn_UnlockVehicles.SetActive(false);
			btn_UnlockVehicles_Store.SetActive(false);
        }

		if (b_isLevelUnlocked && b_isTrucksUnlocked)
			btn_UnlockAll.SetActive(false);
	}

	/// <summary>
	/// Hides each free cash social button, and the rate button, whose action
	/// ExternalInterfaceHandler reports as done. Like the unlock refresh, it never reactivates a
	/// button.
	/// </summary>
	void SetSocialButtonVisibility()
	{
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_FB))
			btn_FC_FB.SetActive(false);
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Insta))
			btn_FC_INSTA.SetActive(false);
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_twitter))
			btn_FC_TWEET.SetActive(false);
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.FreeCash_Youtube))
			btn_FC_YOUTUBE.SetActive(false);
		if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.Rate))
			btn_Rate.SetActive(false);
	}

	/// <summary>
	/// The daily bonus is checked three seconds after the menu opens, if it is still open, and
	/// takes priority over the discount popup. At most one of the two is shown, and the check
	/// repeats every time the menu is shown.
	/// </summary>
	IEnumerator ShowMenuPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		// Unlike the other pages, the menu's EntryAnimation takes no state argument.
		StaticVariables.mGameState = eGAMESTATE.None;
		SetPlusButtonState (true);
		obj_Menu.SetActive (true);
		StartCoroutine(obj_Menu.GetComponent<MenuAnimationHandler>().EntryAnimation());
		SetSocialButtonVisibility ();
		// Example: opening the menu makes visit 1. Pressing Play within three seconds runs
		// CloseMenuPage, which raises the counter to 2, so the check below sees 1 != 2 and ends
		// without a popup.
		int visit = ++iMenuVisit;
        yield return new WaitForSeconds(3);
        if (visit != iMenuVisit) yield break;
        // The daily bonus shows only when it is available and its claimed state is 0. Otherwise,
        // the discount popup shows if the handler reports it as active.
        if (DailyBonusScript.isDailyBonusAvaliable && DailyBonusScript.i_DailyBonusClaimedState == 0)
        {
            StartCoroutine(ShowDailyBonusPage());
        }
        else if(ExternalInterfaceHandler.Instance.getSocialButtonStatus(eBUTTON_CALL_STATE.Discount)) {
            StartCoroutine(ShowDiscountPage());
        }
	}

	IEnumerator CloseMenuPage(float delay = 0f)
	{
		// The counter is raised before the delay, so a pending popup check is cancelled at once
		// even though the exit animation starts later.
		iMenuVisit++;
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Menu.GetComponent<MenuAnimationHandler>().ExitAnimation());
	}

	/// <summary>
	/// Passes LevelSelection to the entry animation; once that state is active, Update starts
	/// refreshing the level details.
	/// </summary>
	IEnumerator ShowLevelsPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGAMESTATE.None;
		SetPlusButtonState (true);
		obj_LevelSelection.SetActive (true);
		StartCoroutine(obj_LevelSelection.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.LevelSelection));
	}

	/// <summary>
	/// Maps the zero-based swipe index to the 1-based iSelectedLevel, then fills the time, the
	/// truck requirement and the Play button from that level's entry. The time is split into
	/// minutes and seconds, each padded to at least two digits, so a TimeToComplete of 125 gives
	/// "02:05".
	/// </summary>
	void UpdateLevelDetails()
	{
        if (currentVal == _ctrl.currentValue)
            return;

        currentVal = _ctrl.currentValue;
			StaticVariables.iSelectedLevel = currentVal + 1;
		txt_LevelTime.text = string.Empty + (_lvlObjects [currentVal].TimeToComplete / 60).ToString ("00") + ":" + (_lvlObjects [currentVal].TimeToComplete % 60).ToString ("00");
		txt_TruckReq.text = ": " + _lvlObjects [currentVal].truckReqString;
		RequiredTruck = _lvlObjects[currentVal].truckReq;

		// Play is enabled only for levels up to iUnlockedLevels: with 3 unlocked, index 3 selects
		// level 4 and disables Play. The disabled color is white times 0.5, which halves alpha too
		// and gives (0.5, 0.5, 0.5, 0.5). The button, its interactable flag, its raycast target
		// and its click animation are switched together, so a disabled button neither reacts nor
		// animates.
		if (StaticVariables.iSelectedLevel <= StaticVariables.iUnlockedLevels)
		{
			obj_PlayBtn.GetComponent<Image>().color = Color.green;
			obj_PlayBtn.GetComponent<Button>().enabled = true;
			obj_PlayBtn.GetComponent<Button>().interactable = true;
			obj_PlayBtn.GetComponent<Image>().raycastTarget = true;
			obj_PlayBtn.GetComponent<ButtonClickAnimation>().enabled = true;
		}
		else
		{
			obj_PlayBtn.GetComponent<Image>().color = Color.white * 0.5f;
			obj_PlayBtn.GetComponent<Button>().enabled = false;
			obj_PlayBtn.GetComponent<Button>().interactable = false;
			obj_PlayBtn.GetComponent<Image>().raycastTarget = false;
			obj_PlayBtn.GetComponent<ButtonClickAnimation>().enabled = false;
		}

	}

	/// <summary>
	/// Unlike the other close coroutines, this one hides the page at once with no exit animation.
	/// </summary>
	IEnumerator CloseLevelsPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		obj_LevelSelection.SetActive (false);
	}


	/// <summary>
	/// The plus button is hidden while the shop is up; the menu and level pages turn it back on.
	/// </summary>
	IEnumerator ShowShopPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGAMESTATE.None;
		SetPlusButtonState (false);
		obj_Shop.SetActive (true);
		StartCoroutine (obj_Shop.GetComponent<LevelSelectionAnimationHandler> ().EntryAnimation (eGAMESTATE.Shop));
	}

	/// <summary>
	/// Each close coroutine except the level one waits out the delay and then runs the page's
	/// ExitAnimation. None of them touch mGameState; callers set it to None before starting them.
	/// </summary>
	IEnumerator CloseShopPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Shop.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
	}

	/// <summary>
	/// The store leaves the plus button in whatever state it was in.
	/// </summary>
	IEnumerator ShowStorePage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGAMESTATE.None;
		obj_Store.SetActive (true);
		StartCoroutine (obj_Store.GetComponent<LevelSelectionAnimationHandler> ().EntryAnimation (eGAMESTATE.Store));
	}

	IEnumerator CloseStorePage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_Store.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
	}

    /// <summary>
    /// The daily bonus enters with the Menu state, so its close button is handled by the Menu case
    /// of onButtonClick.
    /// </summary>
    IEnumerator ShowDailyBonusPage(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGAMESTATE.None;
        obj_DailyBonus.SetActive(true);
        StartCoroutine(obj_DailyBonus.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.Menu));
    }

    IEnumerator CloseDailyBonusPage(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_DailyBonus.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// The entry animation comes from TruckSelectionHandler on the truck page rather than from the
    /// shared page animator.
    /// </summary>
    IEnumerator ShowTrucksPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGAMESTATE.None;
		obj_TruckSelection.SetActive (true);
		StartCoroutine (obj_TruckSelection.GetComponent<TruckSelectionHandler> ().EntryAnimation (eGAMESTATE.VehicleSelection));
	}

	IEnumerator CloseTrucksPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_TruckSelection.GetComponent<TruckSelectionHandler>().ExitAnimation());
	}

	/// <summary>
	/// Names the requirement of the level at currentVal, which is the one last shown on the level
	/// page.
	/// </summary>
	void ShowRestriction()
	{
		txt_RestrictionText.text = "Required " + _lvlObjects [currentVal].truckReqString + " Truck to play selected Level";
		obj_Restrction.SetActive (true);
	}

	void CloseRestrction()
	{
		obj_Restrction.SetActive (false);
	}

	/// <summary>
	/// Hides the plus button and enters with the FreeCash state.
	/// </summary>
	IEnumerator ShowFreeCashPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StaticVariables.mGameState = eGAMESTATE.None;
		SetPlusButtonState (false);
		obj_FreeCashPage.SetActive (true);
		StartCoroutine (obj_FreeCashPage.GetComponent<LevelSelectionAnimationHandler> ().EntryAnimation (eGAMESTATE.FreeCash));
	}

	IEnumerator CloseFreeCashPage(float delay = 0f)
	{
		yield return new WaitForSeconds (delay);
		StartCoroutine(obj_FreeCashPage.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
	}

    IEnumerator ShowSettingsPage(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGAMESTATE.None;
        obj_Settings.SetActive(true);
        StartCoroutine(obj_Settings.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.Settings));
    }

    IEnumerator CloseSettingsPage(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Settings.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// The texts are filled after activation and before the entry animation, using
    /// ExternalInterfaceHandler strings; the two cost labels take its buy-button entries 2 and 8.
    /// The popup enters with the Menu state.
    /// </summary>
    IEnumerator ShowDiscountPage(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGAMESTATE.None;
        obj_Discount.SetActive(true);

        txt_DiscountDes.text = ExternalInterfaceHandler.Instance.getStringForPopUps(eBUTTON_CALL_STATE.Discount);
        txt_DiscountOldCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(2);
        txt_DiscountNewCost.text = ExternalInterfaceHandler.Instance.getStringForBuyButtons(8);
        StartCoroutine(obj_Discount.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.Menu));
    }

    IEnumerator CloseDiscountPage(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Discount.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
    }

    /// <summary>
    /// Both rate popups enter with the Rate state, so all four of their buttons are handled by the
    /// Rate case of onButtonClick.
    /// </summary>
    IEnumerator ShowRate1Page(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGAMESTATE.None;
        obj_Rate1.SetActive(true);
        StartCoroutine(obj_Rate1.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.Rate));
    }

    IEnumerator CloseRate1Page(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Rate1.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
    }

    IEnumerator ShowRate2Page(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StaticVariables.mGameState = eGAMESTATE.None;
        obj_Rate2.SetActive(true);
        StartCoroutine(obj_Rate2.GetComponent<LevelSelectionAnimationHandler>().EntryAnimation(eGAMESTATE.Rate));
    }

    IEnumerator CloseRate2Page(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(obj_Rate2.GetComponent<LevelSelectionAnimationHandler>().ExitAnimation());
        // Runs right after the exit animation starts, not after it ends, so the menu's rate button
        // hides once the handler reports that rating is done.
        SetSocialButtonVisibility();
    }


    #endregion
}
