/*
 * Plays the level-selection panel's entry sequence as a coroutine. It hides the canvases, scales
 * the buttons to zero and places the bars and buttons off screen, with the back button on the left
 * and the others on the right. After the delay it fades in, slides the bars before growing the
 * buttons, then brings in back, unlock-all-levels, more-games and play in that order. No reward is
 * involved, and the game state is set only after the last tween starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelSelectionAnimationHandler : MonoBehaviour {

	//UI's
	public CanvasGroup canvas_BG;
	public CanvasGroup canvas_TruckBG;	
	public GameObject[] obj_ScalingButtons;
	public GameObject[] obj_TopBarMovement;		
	public GameObject obj_BackBtn;
	public GameObject obj_PlayBtn;	
	public GameObject obj_MoreGames;
    public GameObject obj_UnlockAllLevels;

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
			obj.transform.localScale = Vector3.zero;
		}

		foreach(GameObject obj in obj_TopBarMovement)
		{
			obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, obj.GetComponent<RectTransform>().anchoredPosition.y);
		}

		if(obj_BackBtn)
			obj_BackBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-275, obj_BackBtn.GetComponent<RectTransform>().anchoredPosition.y);		
		if(obj_PlayBtn)
			obj_PlayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_PlayBtn.GetComponent<RectTransform>().anchoredPosition.y);		
		if(obj_MoreGames)
			obj_MoreGames.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_MoreGames.GetComponent<RectTransform>().anchoredPosition.y);
        if (obj_UnlockAllLevels)
            obj_UnlockAllLevels.GetComponent<RectTransform>().anchoredPosition = new Vector2(350, obj_UnlockAllLevels.GetComponent<RectTransform>().anchoredPosition.y);

        yield return new WaitForSeconds(_fDelaytime);
		
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.15f, "onupdate","UpdateBGCanvas", "onupdatetarget" ,this.gameObject));
		yield return new WaitForSeconds(0.15f);

		// With the wait above this gives 0.4 s: the fade, then a pause.
		yield return new WaitForSeconds(0.25f);

		foreach(GameObject obj in obj_TopBarMovement)
		{
			// Here the bars slide before the buttons grow, the reverse of the result panels.
			iTween.MoveTo(obj, iTween.Hash("x", obj.GetComponent<RectTransform>().localPosition.x - 506, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		foreach(GameObject obj in obj_ScalingButtons)
		{
			iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeOutBack, "time", 0.35f , "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		if(obj_BackBtn)
		{
			// The only element that moves right, which is why it waits the full 0.35 s before the
			// next one starts.
			iTween.MoveTo(obj_BackBtn, iTween.Hash("x", obj_BackBtn.GetComponent<RectTransform>().localPosition.x + 200, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.35f);
		}

        if (obj_UnlockAllLevels)
        {
            // Each button slides left by its own fixed distance from its local x at tween start.
            iTween.MoveTo(obj_UnlockAllLevels, iTween.Hash("x", obj_UnlockAllLevels.GetComponent<RectTransform>().localPosition.x - 337.55, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }

        if (obj_MoreGames)
		{
			iTween.MoveTo(obj_MoreGames, iTween.Hash("x", obj_MoreGames.GetComponent<RectTransform>().localPosition.x - 319, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}		

		if(obj_PlayBtn)
		{
			iTween.MoveTo(obj_PlayBtn, iTween.Hash("x", obj_PlayBtn.GetComponent<RectTransform>().localPosition.x - 293.7, "time", 0.35f, "easetype", iTween.EaseType.easeOutCubic, "islocal", true));
			yield return new WaitForSeconds(0.15f);
		}

		// The game state is set last, so anything keyed on it waits for the whole sequence.
		StaticVariables.mGameState = mState;
	}   

	public void UpdateBGCanvas(float val)
	{
		this.canvas_BG.alpha = val;		
		// Only the truck canvas is checked here, so this panel can run with no truck canvas
		// assigned.
		if(this.canvas_TruckBG)
		{
			this.canvas_TruckBG.alpha = val;
		}
	}

	public IEnumerator ExitAnimation()  
	{
		// Deactivates after 0.1 s with no outgoing animation.
		yield return new WaitForSeconds(0.1f);

        this.gameObject.SetActive(false);
	}
}
