// Stand-in for the car controller plug-in's vehicle script: the car physics are not rebuilt, only
// the switch that gives the player control of the truck.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl = true;
}
