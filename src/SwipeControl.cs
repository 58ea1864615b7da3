using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The level strip: each swipe moves currentValue, a 0-based level index, by one within the level
/// count. Swiping left shows the next level.
/// </summary>
public class SwipeControl : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	public int currentValue;

	Vector2 startPos;

	public void OnBeginDrag(PointerEventData eventData)
	{
		startPos = eventData.position;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (eventData.position.x < startPos.x && currentValue < StaticVariables.iTotalLevels - 1)
			currentValue++;
		else if (eventData.position.x > startPos.x && currentValue > 0)
			currentValue--;
	}
}
