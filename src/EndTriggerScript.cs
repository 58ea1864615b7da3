using UnityEngine;

/// <summary>
/// A drop-off point; the truck is parked at t_EndpointResetter when it reaches it.
/// </summary>
public class EndTriggerScript : MonoBehaviour
{
	public Transform t_EndpointResetter;
}
