/*
 * Plays the level-fail panel's entry sequence as a coroutine, shaped like the level-complete one:
 * reset, time text and a smaller reward credited at once, then fade, scale, count-up and slides.
 * The retry button is hidden by scale and grows in last instead of sliding. The unlock-all-levels
 * button is hidden when every level is already unlocked, and OnUnlockLevelsSuccess hides it on
 * request. An ad call is made partway through, and the game state is switched only at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelFailAnimationHandler : MonoBehaviour
{
    //UI's
    public CanvasGroup canvas_BG;
    public CanvasGroup canvas_TruckBG;		
	public GameObject[] obj_ScalingButtons;
	public GameObject[] obj_TopBarMovement;		
	public GameObject obj_MenuBtn;
    public GameObject obj_RetryBtn;
    public GameObject obj_MoreGames;
    public GameObject obj_UnlockAllLevels;
    public Text txt_TimeVal;
    public Text txt_RewardVal;

    /// <summary>
    /// Reward computed in EntryAnimation for the count-up; nothing else changes it.
    /// </summary>
    int rewardVal;

    public IEnumerator EntryAnimation(eGAMESTATE mState, float _fDelaytime = 0)
    {
        // Once the unlocked count reaches the total, the unlock-all-levels button has nothing to
        // offer and is switched off.
        if (StaticVariables.iUnlockedLevels >= StaticVariables.iTotalLevels)
        {
            obj_UnlockAllLevels.SetActive(false);
        }

        if (canvas_BG)
        {
            this.canvas_BG.alpha = 0;
        }
        if (canvas_TruckBG)
        {
            this.canvas_TruckBG.alpha = 0;
        }

        foreach (GameObject obj in obj_ScalingButtons)
        {
            obj.transform.localScale = Vector3.zero;
        }

        foreach (GameObject obj in obj_TopBarMovement)
        {
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, obj.GetComponent<RectTransform>().anchoredPosition.y);
        }

        // Same rounding as the complete panel: 63.7 s is rounded up to 64 and shown as "01:04".
        txt_TimeVal.text = ((Mathf.CeilToInt(GameTimerHandler.Instance.iLevelTime) / 60).ToString("00") + ":" + (Mathf.CeilToInt(GameTimerHandler.Instance.iLevelTime) % 60).ToString("00"));
        // 50 coins per level number plus 2 per second, capped at 750: level 4 at 63.7 s gives 200
        // + 127 = 327.
        rewardVal = 50 * StaticVariables.iSelectedLevel + (int)(GameTimerHandler.Instance.iLevelTime * 2);
        if (rewardVal > 750)
            rewardVal = 750;
        txt_RewardVal.text = "0";
        // The reward is added to the total before any wait, as on the complete panel.
        StaticVariables.iTotalCoins += rewardVal;

        if (obj_MenuBtn)
            obj_MenuBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_MenuBtn.GetComponent<RectTransform>().anchoredPosition.y);
        if (obj_RetryBtn)
            obj_RetryBtn.transform.localScale = Vector3.zero;
        if (obj_MoreGames)
            obj_MoreGames.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_MoreGames.GetComponent<RectTransform>().anchoredPosition.y);
        if (obj_UnlockAllLevels)
            obj_UnlockAllLevels.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_UnlockAllLevels.GetComponent<RectTransform>().anchoredPosition.y);

        yield return new WaitForSeconds(_fDelaytime);

        SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.LevelFail);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.15f, "onupdate", "UpdateBGCanvas", "onupdatetarget", this.gameObject));
        yield return new WaitForSeconds(0.15f);
		
		foreach(GameObject obj in obj_ScalingButtons)
		{
			iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.35f , "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

        // The count runs 1.5 s but the wait is only 1.0 s, so the bars start sliding while the
        // number still rises.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", rewardVal, "time", 1.5f, "easetype", iTween.EaseType.easeOutCubic, "onupdate", "UpdateRewards", "onupdatetarget", this.gameObject));
        yield return new WaitForSeconds(1.0f);

        foreach (GameObject obj in obj_TopBarMovement)
        {
            // Slides each bar 506 left of its local x at tween start, 0.15 s apart.
            iTween.MoveTo(obj, iTween.Hash("x", obj.GetComponent<RectTransform>().localPosition.x - 506, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }              

        // The fail ad call is placed after the bars are in and before the lower buttons arrive.
        ExternalInterfaceHandler.Instance.OnAdsRelatedCalls(eADS_STATE.LevelFailed, StaticVariables.iSelectedLevel);

        if (obj_UnlockAllLevels)
        {
            iTween.MoveTo(obj_UnlockAllLevels, iTween.Hash("x", obj_UnlockAllLevels.GetComponent<RectTransform>().localPosition.x - 300, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }
        if (obj_MenuBtn)
        {
            iTween.MoveTo(obj_MenuBtn, iTween.Hash("x", obj_MenuBtn.GetComponent<RectTransform>().localPosition.x - 319, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }

        if (obj_MoreGames)
        {
            iTween.MoveTo(obj_MoreGames, iTween.Hash("x", obj_MoreGames.GetComponent<RectTransform>().localPosition.x - 337.5, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
            yield return new WaitForSeconds(0.25f);
        }

        if (obj_RetryBtn)
        {
            // Retry grows with easeOutCubic, so it does not overshoot the way the easeOutBack
            // buttons do.
            iTween.ScaleTo(obj_RetryBtn, iTween.Hash("scale", Vector3.one, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }

        // The new state is set only after the last tween has started.
        StaticVariables.mGameState = mState;
    }

    public void UpdateBGCanvas(float val)
    {
        // Called each frame of the fade with 0 to 1 for both canvases.
        this.canvas_BG.alpha = val;
        this.canvas_TruckBG.alpha = val;
    }   

    public IEnumerator ExitAnimation()
    {
        yield return new WaitForSeconds(0.1f);

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Gives the same result as the check at the start of EntryAnimation, but on demand.
    /// </summary>
    public void OnUnlockLevelsSuccess()
    {
        obj_UnlockAllLevels.SetActive(false);
    }

    public void UpdateRewards(float val)
    {
        // Truncates the tweened float before showing it.
        txt_RewardVal.text = "" + (int)val;
    }
}
