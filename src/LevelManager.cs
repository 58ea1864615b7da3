using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up the game scene for the selected level and truck, and gives the timer the level's time.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public static LevelManager Instance;

	public LevelData[] _Levels;
	public GameObject[] _Trucks;
	public Text txt_LevelNo;

	[HideInInspector] public LevelData scr_LevelData;

	void Awake()
	{
		Instance = this;
		// Only the selected level and truck stay active, so the scripts that look for the truck
		// and the level's objects find these.
		for (int i = 0; i < _Levels.Length; i++)
		{
			_Levels[i].gameObject.SetActive(i == StaticVariables.iSelectedLevel - 1);
		}
		for (int i = 0; i < _Trucks.Length; i++)
		{
			_Trucks[i].SetActive(i == StaticVariables.iSelectedVehicle - 1);
		}
		scr_LevelData = _Levels[StaticVariables.iSelectedLevel - 1];
		txt_LevelNo.text = "Level " + StaticVariables.iSelectedLevel;
	}

	void Start()
	{
		InGameUIHandler.Instance.SetEndPoint(scr_LevelData.t_EndPoint);
		SetTimeVal();
		StaticVariables.mGameState = eGAMESTATE.GamePlay;
	}

	/// <summary>
	/// Gives the timer the level's time and starts it; called at start and after each drop-off.
	/// </summary>
	public void SetTimeVal()
	{
		GameTimerHandler.Instance.iLevelTime = scr_LevelData.i_LevelTime;
		GameTimerHandler.Instance.SetTimerUpdateValues(true);
	}
}
