using UnityEngine;

/// <summary>
/// Submits the achievements that saved progress has earned: one for each unlocked truck (ids 0-4)
/// and one for each fifth level unlocked (ids 5 on).
/// </summary>
public class AchievementsHandler : MonoBehaviour
{
	public static AchievementsHandler Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ChekForAchievements()
	{
		string sTrucks = StaticVariables.strUnlockedVehicles;
		for (int i = 0; i < sTrucks.Length; i++)
		{
			if (sTrucks[i] == '1')
				MyAdsManager.myScript.AchievementSubmit(i);
		}
		for (int i = 0; i < StaticVariables.iUnlockedLevels / 5; i++)
		{
			MyAdsManager.myScript.AchievementSubmit(sTrucks.Length + i);
		}
	}
}
