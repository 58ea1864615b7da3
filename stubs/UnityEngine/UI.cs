// Stand-in for Unity's UI, EventSystems and Advertisements namespaces: only the members the game
// and the host use.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Advertisements
{
	/// <summary>Placeholder: the game names this namespace and uses none of it.</summary>
	public static class Advertisement { }
}
