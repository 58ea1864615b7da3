/*
 * Shows a level button as locked or unlocked each time it is enabled, by comparing its levelNo
 * with the unlocked level count.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDetails : MonoBehaviour {

	public int levelNo;
	public int truckReq;
	public int TimeToComplete;
	public string truckReqString;

	public Sprite _lockImg;
	public Sprite _unlockImg;

	void OnEnable()
	{
		UnlockStatus();
	}	

	public void UnlockStatus()
	{
		// With 5 levels unlocked, level 5 stays open and level 6 is locked; locked buttons stop
		// catching clicks and hide their second child's image.
		if(levelNo > StaticVariables.iUnlockedLevels)
		{
			this.GetComponent<Image>().sprite = _lockImg;
			this.GetComponent<Image>().raycastTarget = false;
			this.transform.GetChild(1).GetComponent<Image>().enabled = false;
		}
		else
		{
			this.GetComponent<Image>().sprite = _unlockImg;
			this.GetComponent<Image>().raycastTarget = true;
			this.transform.GetChild(1).GetComponent<Image>().enabled = true;
		}
	}
}
