/*
 * Plays the level-complete panel's entry sequence as a coroutine. It first hides every element
 * with zero alpha, zero scale or a position pushed off to the right, fills in the time text,
 * computes the coin reward and adds it to the stored total. After the delay it fades the
 * background in, grows the buttons, counts the reward up and slides bars and buttons into place
 * one after another. iTween calls UpdateBGCanvas and UpdateRewards by name every frame, so those
 * names and their public access must stay as they are, and OnDoubleRewards can later add the same
 * reward a second time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelCompleteAnimationHandler : MonoBehaviour {

	//UI's
	public CanvasGroup canvas_BG;
	public CanvasGroup canvas_TruckBG;
	public GameObject[] obj_ScalingButtons;
	public GameObject[] obj_TopBarMovement;
	public GameObject obj_MenuBtn;
	public GameObject obj_NextBtn;	
	public GameObject obj_MoreGames;
	public GameObject obj_RetryBtn;
    public GameObject obj_2XBtn;
    public Text txt_RewardVal;
	public Text txt_TimeVal;

    /// <summary>
    /// Reward set in EntryAnimation and kept for OnDoubleRewards, which doubles it in place.
    /// </summary>
    int rewardVal;

	/// <summary>
	/// Must be run with StartCoroutine; the delay comes after the reset and the coin credit, so the
	/// panel is hidden and the coins are added at once, and mState is applied only when the
	/// sequence ends.
	/// </summary>
	public IEnumerator EntryAnimation (eGAMESTATE mState, float _fDelaytime = 0)  
	{
		if(canvas_BG)
		{
			this.canvas_BG.alpha = 0;			
		}
		if(canvas_TruckBG)
		{
			this.canvas_TruckBG.alpha = 0;			
		}
		
		foreach(GameObject obj in obj_ScalingButtons)
		{
			// Zero scale hides each button until the ScaleTo tweens below grow it back to one.
			obj.transform.localScale = Vector3.zero;
		}

		foreach(GameObject obj in obj_TopBarMovement)
		{
			// Puts each bar at anchored x 400, off to the right; the slide later moves it 506 left
			// of whatever local x it has when that tween starts.
			obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, obj.GetComponent<RectTransform>().anchoredPosition.y);
		}

		if(obj_MenuBtn)
			obj_MenuBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_MenuBtn.GetComponent<RectTransform>().anchoredPosition.y);		
		if(obj_RetryBtn)
			obj_RetryBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_RetryBtn.GetComponent<RectTransform>().anchoredPosition.y);		
		if(obj_MoreGames)
			obj_MoreGames.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_MoreGames.GetComponent<RectTransform>().anchoredPosition.y);
		if(obj_NextBtn)
			obj_NextBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_NextBtn.GetComponent<RectTransform>().anchoredPosition.y);

        // Level time is rounded up to whole seconds, then split into minutes and seconds padded to
        // two digits: 125.2 becomes 126, shown as "02:06".
        txt_TimeVal.text = ((Mathf.CeilToInt(GameTimerHandler.Instance.iLevelTime)/60).ToString("00")  + ":" + (Mathf.CeilToInt(GameTimerHandler.Instance.iLevelTime)%60).ToString("00"));
        // 150 coins per level number plus 5 per second of level time, capped at 2000: level 3 at
        // 40.5 s gives 450 + 202 = 652, and level 12 at 100 s gives 2300, cut to 2000.
        rewardVal = 150 * StaticVariables.iSelectedLevel + (int)(GameTimerHandler.Instance.iLevelTime * 5);
        if (rewardVal > 2000)
            rewardVal = 2000;
        // Starts at zero so the count-up tween can run from 0 to the reward.
        txt_RewardVal.text = "0";
        // Credited before any wait, so the total already includes the reward even if the coroutine
        // is stopped during the delay.
        StaticVariables.iTotalCoins += rewardVal;

        yield return new WaitForSeconds(_fDelaytime);
		
		SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelComplete);
		// Fades both canvases from 0 to 1 over 0.15 s through UpdateBGCanvas.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.15f, "onupdate","UpdateBGCanvas", "onupdatetarget" ,this.gameObject));
		yield return new WaitForSeconds(0.15f);
		
		// Together with the wait above this gives 0.4 s: the 0.15 s fade, then a pause before the
		// buttons.
		yield return new WaitForSeconds(0.25f);

		foreach(GameObject obj in obj_ScalingButtons)
		{
			iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.35f , "islocal", true));
			// Each button starts 0.15 s after the one before while each tween runs 0.35 s, so the
			// scale-ups overlap.
			yield return new WaitForSeconds(0.15f);
		}

        // iTween calls UpdateRewards with a float, even for int from/to values.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", rewardVal, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "onupdate", "UpdateRewards", "onupdatetarget", this.gameObject));
        // Waits 0.35 s while the count runs 0.5 s, so the bars begin sliding before the number
        // stops.
        yield return new WaitForSeconds(0.35f);

		foreach(GameObject obj in obj_TopBarMovement)
		{
			// The target x is read from the bar's local position at the moment its tween starts.
			iTween.MoveTo(obj, iTween.Hash("x", obj.GetComponent<RectTransform>().localPosition.x - 506, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}
		if(obj_MoreGames)
		{
			iTween.MoveTo(obj_MoreGames, iTween.Hash("x", obj_MoreGames.GetComponent<RectTransform>().localPosition.x - 337.5, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds (0.25f);
		}
		if(obj_MenuBtn)
		{
			iTween.MoveTo(obj_MenuBtn, iTween.Hash("x", obj_MenuBtn.GetComponent<RectTransform>().localPosition.x - 319, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

        // Achievements, score submission and the ad call happen after the menu button starts
        // moving and before retry and next; the submitted score is the coin total, which already
        // includes this reward.
        AchievementsHandler.Instance.ChekForAchievements();
        ExternalInterfaceHandler.Instance.OnPGSRelatedCalls(eBUTTON_CALL_STATE.SubmitScore,StaticVariables.iTotalCoins);
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelComplete, StaticVariables.iSelectedLevel);

        if (obj_RetryBtn)
		{
			iTween.MoveTo(obj_RetryBtn, iTween.Hash("x", obj_RetryBtn.GetComponent<RectTransform>().localPosition.x - 300, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.35f);
		}
		if(obj_NextBtn)
		{
			iTween.MoveTo(obj_NextBtn, iTween.Hash("x", obj_NextBtn.GetComponent<RectTransform>().localPosition.x - 268, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

        // The new game state is set last, while the final slide still has about 0.2 s to run.
        StaticVariables.mGameState = mState;        
	}   

    /// <summary>
    /// Truncates the tweened float, so 651.8 is shown as "651".
    /// </summary>
    public void UpdateRewards(float val)
    {
        txt_RewardVal.text = "" + (int)val;
    }

	/// <summary>
	/// Called each frame of the fade with a value from 0 to 1, applied to both canvases alike.
	/// </summary>
	public void UpdateBGCanvas(float val)
	{
		this.canvas_BG.alpha = val;		
		this.canvas_TruckBG.alpha = val;		
	}

	/// <summary>
	/// There is no exit tween; the panel is simply deactivated after 0.1 s.
	/// </summary>
	public IEnumerator ExitAnimation()  
	{
		yield return new WaitForSeconds(0.1f);
		
        this.gameObject.SetActive(false);
	}

    public void OnDoubleRewards()
    {
        // Hiding the 2X button keeps the doubling from being used twice on this panel.
        obj_2XBtn.SetActive(false);
        // The display counts from the reward to twice it: 652 counts up to 1304 over 0.5 s.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", rewardVal, "to", rewardVal*2, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "onupdate", "UpdateRewards", "onupdatetarget", this.gameObject));
        // The total gains one more reward, using the value before it is doubled on the next line;
        // swapping these two lines would credit twice as much.
        StaticVariables.iTotalCoins += rewardVal;
        rewardVal += rewardVal;
    }
}
