// Stand-in for the game engine (UnityEngine): pointer event interfaces and data, UIBehaviour, RectTransformUtility.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	// One pointer's press: screen position and the camera of the press
	// (null: the UI is drawn straight on the screen).
	public class PointerEventData
	{
		internal PointerEventData(Vector2 position)
		{
			this.position = position;
		}

		public Vector2 position { get; set; }

		public Camera pressEventCamera
		{
			get { return null; }
		}
	}

	// Base of the UI components.
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}
}

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// No scaling: a RectTransform sits on screen at the sum of the anchored positions up its parents,
		// from the screen centre (640, 360) for the root. local = screenPoint - that.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 2f);
			for (Transform t = rect; !(t is null); t = t.parentT)
				at += new Vector2(t.localPos.x, t.localPos.y);
			localPoint = screenPoint - at;
			return true;
		}
	}
}
