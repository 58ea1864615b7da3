using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's time down while the game is in GamePlay and the timer runs. At zero it stops
/// and fails the level with the timer flag, so the continue offers extra time.
/// </summary>
public class GameTimerHandler : MonoBehaviour
{
	public static GameTimerHandler Instance;

	public Text txt_Timer;

	[HideInInspector] public float iLevelTime;
	bool isTimerUpdate;

	void Awake()
	{
		Instance = this;
	}

	public void SetTimerUpdateValues(bool isUpdate)
	{
		isTimerUpdate = isUpdate;
		ShowTime();
	}

	public void UpdateTime(int iSeconds)
	{
		iLevelTime += iSeconds;
		ShowTime();
	}

	void Update()
	{
		if (!isTimerUpdate || StaticVariables.mGameState != eGAMESTATE.GamePlay)
			return;

		iLevelTime -= Time.deltaTime;
		if (iLevelTime <= 0)
		{
			iLevelTime = 0;
			isTimerUpdate = false;
			FindObjectOfType<TruckController>().CallForLevelFail(true);
		}
		ShowTime();
	}

	void ShowTime()
	{
		txt_Timer.text = (Mathf.CeilToInt(iLevelTime) / 60).ToString("00") + ":" + (Mathf.CeilToInt(iLevelTime) % 60).ToString("00");
	}
}
