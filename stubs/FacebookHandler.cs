// Stand-in for the Facebook wrapper: the share is printed.
using System;
using UnityEngine;

public class FacebookHandler : MonoBehaviour
{
	public static FacebookHandler Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Share() { Console.WriteLine("[Facebook] share"); }
}
