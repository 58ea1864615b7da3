// Stand-in for the Play Games wrapper: the sign-in button toggles a local player signed in or out
// and raises PlayGamesSignInEvent; achievements and leaderboard scores are recorded and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayGameServicesHandler : MonoBehaviour
{
	public static PlayGameServicesHandler Instance;
	public static event Action<bool> PlayGamesSignInEvent;

	public bool IsSignedIn { get; private set; }
	readonly HashSet<int> achievements = new HashSet<int>();
	long bestScore;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void PlayGamesButtonClick()
	{
		IsSignedIn = !IsSignedIn;
		Console.WriteLine("[Play Games] " + (IsSignedIn ? "signed in" : "signed out"));
		if (PlayGamesSignInEvent != null) PlayGamesSignInEvent(IsSignedIn);
	}

	public void UnlockAchievement(int id)
	{
		if (achievements.Add(id)) Console.WriteLine("[Play Games] achievement unlocked: " + id);
	}

	public void ShowAcheivements()
	{
		Console.WriteLine("[Play Games] achievements: " + string.Join(", ", achievements));
	}

	public void PushScoreToLeaderBoard(long score, string leaderboardId)
	{
		bestScore = Math.Max(bestScore, score);
		Console.WriteLine("[Play Games] score submitted: " + score);
	}

	public void ShowLeaderBoard(string leaderboardId)
	{
		Console.WriteLine("[Play Games] leaderboard, best score " + bestScore);
	}
}
