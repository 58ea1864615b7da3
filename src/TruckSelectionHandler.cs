/*
 * Drives the truck selection screen. EntryAnimation parks UI elements off-screen, waits, fades the
 * background in and then slides or scales each element in with iTween before setting the game
 * state. iSelectedTruck is a 1-based index into Trucks and _TruckDetails, while
 * strUnlockedVehicles holds '1' at position index minus one for each unlocked truck.
 * SetSelectedTruck reads both to show the truck, its stats and one of Play, video, share or buy;
 * each unlock path rewrites the string and calls it again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TruckSelectionHandler : MonoBehaviour 
{
	[Header("UI Objects")]
	public CanvasGroup canvas_BG ;
	public GameObject[] obj_ScalingButtons, obj_TopBarMovement ;
	public GameObject obj_Title, obj_TruckDetailsUI, obj_BackBtn, obj_MoreGames, obj_FreeCashBtn, obj_UnlockAll ;
	

	[Header("Trucks")]
	public GameObject[] Trucks;
	/// <summary>
	/// 1-based; OnNextClick and OnPrevClick keep it between 1 and 5.
	/// </summary>
	private int iSelectedTruck ;

	public GameObject obj_Next, obj_Prev;

	public static TruckSelectionHandler Instance ;

	public TruckDetails[] _TruckDetails ;
	public GameObject obj_Play,  obj_FbShare, obj_Buy, obj_VideoToUnlock ;
	public Text txt_VideoCount, txt_TruckCost, txt_TruckSpeed, txt_TruckCapacity ;
	public GameObject obj_lock ;

	public IEnumerator EntryAnimation(eGAMESTATE mState,float _fDelaytime= 0)
	{
		// Once every level is unlocked the unlock-all button is hidden.
		if(StaticVariables.iUnlockedLevels >= StaticVariables.iTotalLevels)
		{
			obj_UnlockAll.SetActive(false) ;
		}

		if(canvas_BG)
			canvas_BG.alpha = 0f ;

		foreach(GameObject obj in obj_ScalingButtons)
		{
			obj.transform.localScale = Vector3.zero ;
		}

		foreach(GameObject obj in obj_TopBarMovement)
		{
			// Each later tween moves an element by a fixed offset from where these lines put it,
			// so changing a start value shifts its final place.
			obj.GetComponent<RectTransform>().anchoredPosition  = new Vector2(400,obj.GetComponent<RectTransform>().anchoredPosition.y) ;
		}
		if(obj_Title)
			obj_Title.GetComponent<RectTransform>().anchoredPosition  = new Vector2(-275,obj_Title.GetComponent<RectTransform>().anchoredPosition.y) ;
		if(obj_TruckDetailsUI)
			obj_TruckDetailsUI.GetComponent<RectTransform>().anchoredPosition  = new Vector2(-275,obj_TruckDetailsUI.GetComponent<RectTransform>().anchoredPosition.y) ;

		if(obj_BackBtn)
			obj_BackBtn.GetComponent<RectTransform>().anchoredPosition  = new Vector2(-275,obj_BackBtn.GetComponent<RectTransform>().anchoredPosition.y) ;
		if(obj_FreeCashBtn)
			obj_FreeCashBtn.GetComponent<RectTransform>().anchoredPosition  = new Vector2(350,obj_FreeCashBtn.GetComponent<RectTransform>().anchoredPosition.y) ;
		if(obj_MoreGames)
			obj_MoreGames.GetComponent<RectTransform>().anchoredPosition  = new Vector2(-275,obj_MoreGames.GetComponent<RectTransform>().anchoredPosition.y) ;
		if(obj_UnlockAll)
			obj_UnlockAll.GetComponent<RectTransform>().anchoredPosition  = new Vector2(obj_UnlockAll.GetComponent<RectTransform>().anchoredPosition.x, -150) ;
		
		yield return new WaitForSeconds(_fDelaytime);
		
		// The fade lasts 0.15 seconds; the two waits below add up to 0.4 seconds before any
		// element moves.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.15f, "onupdate", "UpdateBGCanvas","onupdatetarget" , gameObject));

		yield return new WaitForSeconds(0.15f);

		yield return new WaitForSeconds(0.25f);

		foreach(GameObject obj in obj_TopBarMovement)
		{
			iTween.MoveTo(obj, iTween.Hash("x", obj.GetComponent<RectTransform>().localPosition.x - 506, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			// A new element starts every 0.15 seconds while each 0.35-second tween runs, so the
			// movements overlap.
			yield return new WaitForSeconds(0.15f);
		}
		
		foreach(GameObject obj in obj_ScalingButtons)
		{
			iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.35f, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		if(obj_Title)
		{
			iTween.MoveTo(obj_Title, iTween.Hash("x", obj_Title.GetComponent<RectTransform>().localPosition.x + 383, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			// Title and details wait the full 0.35 seconds, so each finishes before the next
			// starts.
			yield return new WaitForSeconds(0.35f);
		}

		if(obj_TruckDetailsUI)
		{
			iTween.MoveTo(obj_TruckDetailsUI, iTween.Hash("x", obj_TruckDetailsUI.GetComponent<RectTransform>().localPosition.x + 395, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.35f);
		}

		if(obj_BackBtn)
		{
			iTween.MoveTo(obj_BackBtn, iTween.Hash("x", obj_BackBtn.GetComponent<RectTransform>().localPosition.x + 453, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		if(obj_MoreGames)
		{
			iTween.MoveTo(obj_MoreGames, iTween.Hash("x", obj_MoreGames.GetComponent<RectTransform>().localPosition.x + 480, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		if(obj_FreeCashBtn)
		{
			iTween.MoveTo(obj_FreeCashBtn, iTween.Hash("x", obj_FreeCashBtn.GetComponent<RectTransform>().localPosition.x - 312, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		if(obj_UnlockAll)
		{
			iTween.MoveTo(obj_UnlockAll, iTween.Hash("y", obj_UnlockAll.GetComponent<RectTransform>().localPosition.y + 185 , "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		// Set after the last tween starts, about 0.2 seconds before it ends.
		StaticVariables.mGameState = mState ;
	}

	/// <summary>
	/// iTween calls this by name from the background fade.
	/// </summary>
	public void UpdateBGCanvas(float val)
	{
		canvas_BG.alpha = val ;
	}

	public IEnumerator ExitAnimation()
	{
		yield return new WaitForSeconds(0.100f);
		// Deactivating runs OnDisable, which clears Instance.
		gameObject.SetActive(false);
	}

	void Awake()
	{
		Instance = this ;
	}

	void OnEnable()
	{
		// Restores Instance after a previous OnDisable cleared it.
		if(Instance == null)
		{
			Instance = this ;
		}
		iSelectedTruck = StaticVariables.iSelectedVehicle ;
		SetSelectedTruck() ;
	}

	void OnDisable()
	{
		if(Instance)
		{
			Instance = null ;
		}
	}

	public void SetSelectedTruck()
	{
		foreach(GameObject obj in Trucks)
		{
			obj.SetActive(false);
		}

		// Trucks, _TruckDetails and strUnlockedVehicles need at least iSelectedTruck entries; a
		// value of 0 would index -1 and throw.
		Trucks[iSelectedTruck-1].SetActive(true);

		CheckForNextPreviousVisibility();
		txt_TruckSpeed.text = ""+ _TruckDetails[iSelectedTruck-1].speed+" kmph" ;
		txt_TruckCapacity.text = ""+ _TruckDetails[iSelectedTruck-1].gallonsCapacity+" gallons" ;

		// For "11000" and truck 2, the character at position 1 is '1', so truck 2 counts as
		// unlocked.
		if(StaticVariables.strUnlockedVehicles.Substring(iSelectedTruck-1,1) == "1")
		{
			// Only an unlocked truck becomes the stored selection; browsing locked ones keeps the
			// earlier choice.
			StaticVariables.iSelectedVehicle = iSelectedTruck ;
			obj_lock.SetActive(false);
			obj_Play.SetActive(true);
			obj_Buy.SetActive(false) ;
			obj_FbShare.SetActive(false);
			obj_VideoToUnlock.SetActive(false);
		}else{
			obj_lock.SetActive(true);
			obj_Play.SetActive(false);
			obj_Buy.SetActive(false) ;
			obj_FbShare.SetActive(false);
			obj_VideoToUnlock.SetActive(false);
			// Truck 2 unlocks by videos, truck 3 by a share, and every other locked truck by
			// coins.
			if(iSelectedTruck == 2)
			{
				obj_VideoToUnlock.SetActive(true);
				// Remaining = required minus watched: with 3 required and 1 stored, the label
				// reads "Watch 2 Videos".
				txt_VideoCount.text = "Watch "+ (_TruckDetails[iSelectedTruck-1].videoToUnlock - PlayerPrefs.GetInt("Video_"+iSelectedTruck)) +" Videos\nto unlock" ;
			}else if(iSelectedTruck == 3)
			{
				obj_FbShare.SetActive(true) ;
			}else{
				obj_Buy.SetActive(true) ;
				txt_TruckCost.text = ""+ _TruckDetails[iSelectedTruck-1].BuyCost ;
			}
		}
		// Check & Show Achievements
		AchievementsHandler.Instance.ChekForAchievements() ;
	}

	private void CheckForNextPreviousVisibility()
	{
		// Truck 5 is treated as the last and truck 1 as the first.
		if(iSelectedTruck == 5)
		{
			obj_Prev.SetActive(true) ;
			obj_Next.SetActive(false) ;
		}else if(iSelectedTruck == 1)
		{
			obj_Prev.SetActive(false) ;
			obj_Next.SetActive(true) ;
		}else
		{
			obj_Next.SetActive(true) ;
			obj_Prev.SetActive(true) ;
		}
	}

	public void OnNextClick()
	{
		if(iSelectedTruck==5)
			return ;

		iSelectedTruck++ ;
		SetSelectedTruck() ;
	}

	public void OnPrevClick()
	{
		if(iSelectedTruck==1)
			return ;

		iSelectedTruck-- ;
		SetSelectedTruck() ;
	}

	public void OnWatchVideoSuccess()
	{
		// The count is kept per truck under a key such as "Video_2", so it survives restarts.
		int iCurrentVideosWatched = PlayerPrefs.GetInt("Video_"+iSelectedTruck)+1 ;
		PlayerPrefs.SetInt("Video_"+iSelectedTruck, iCurrentVideosWatched);
		if(iCurrentVideosWatched >= _TruckDetails[iSelectedTruck-1].videoToUnlock)
		{
			// Unlocks once the stored count reaches the required number; otherwise the label is
			// refreshed with the new remainder.
			onBuySuccess();
		}else
		{
			SetSelectedTruck() ;
		}
	}

	public void OnBuy()
	{
		// With too few coins the coin shop page is opened instead.
		if(StaticVariables.iTotalCoins >= _TruckDetails[iSelectedTruck-1].BuyCost)
		{
			onBuySuccess();
			StaticVariables.iTotalCoins -= _TruckDetails[iSelectedTruck-1].BuyCost ;
		}else{
			// Open Store
			MenuPageHandler.Instance.onButtonClick("CoinShop");
		}
	}

	private void onBuySuccess()
	{
		// Strings can't be edited in place, so the characters are copied, one set to '1' and
		// rebuilt: "10000" with truck 4 gives "10010".
		char[] unlockedVehicles = StaticVariables.strUnlockedVehicles.ToCharArray();
		unlockedVehicles[iSelectedTruck-1] = '1';
		string tempString = string.Empty ;
		foreach(char c in unlockedVehicles)
		{
			tempString += c ;
		}
		StaticVariables.strUnlockedVehicles = tempString ;
		SetSelectedTruck() ;
		ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, Selected Truck is Unlocked..!!");
	}

	public void onShareSuccess()
	{
		char[] unlockedVehicles = StaticVariables.strUnlockedVehicles.ToCharArray();
		// Position 2 is truck 3, set whatever truck is on screen.
		unlockedVehicles[2] = '1';
		string tempString = string.Empty ;
		foreach(char c in unlockedVehicles)
		{
			tempString += c ;
		}
		StaticVariables.strUnlockedVehicles = tempString ;
		SetSelectedTruck() ;
		ExternalInterfaceHandler.Instance.ShowToastMsg("Congratulations, Selected Truck is Unlocked..!!");
	}
}
/// <summary>
/// Serializable so each entry of the _TruckDetails array can be edited in the Inspector; speed is
/// shown in kmph and gallonsCapacity in gallons.
/// </summary>
[System.Serializable]
public class TruckDetails
{
	public int speed;
	public int gallonsCapacity ;
	public int videoToUnlock ;
	public int BuyCost ;
}
