using UnityEngine;

/// <summary>
/// One level of the game scene: its drop-offs still to reach, the seconds given for each leg and
/// the last drop-off, which the continue offer measures the distance to.
/// </summary>
public class LevelData : MonoBehaviour
{
	public int i_TotalEndPoints;
	public int i_LevelTime;
	public Transform t_EndPoint;
}
