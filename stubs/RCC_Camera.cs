// Stand-in for the car controller plug-in's follow camera: not rebuilt; the game only enables and
// disables it.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
}
