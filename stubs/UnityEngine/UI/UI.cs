// Stand-in for UnityEngine.UI (Text, Image, Button, InputField, ScrollRect), RectTransformUtility and ICanvasRaycastFilter.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>A UI element that draws something, tinted by color.</summary>
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		Sprite m_OverrideSprite;
		float m_FillAmount = 1f;

		/// <summary>The sprite shown: the override when one is set, else sprite.</summary>
		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
			set { m_OverrideSprite = value; }
		}

		/// <summary>How much of a filled image shows, kept within [0, 1].</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public bool fillClockwise = true;
	}

	public class Selectable : MonoBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		public Transition transition = Transition.ColorTint;

		/// <summary>The Animator on this object, which an Animation transition drives.</summary>
		public Animator animator { get { return GetComponent<Animator>(); } }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>A click runs onClick when the button is enabled and its object active.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}
}

namespace UnityEngine
{
	/// <summary>Lets a UI element say whether a raycast at a screen point hits it.</summary>
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// Where the ray through screenPoint meets the plane of rect. With a camera (orthographic) the ray starts at the
		/// screen point on the camera and runs along its view; without one (overlay canvas: world units are pixels) it
		/// starts at (x, y, -100) and runs along +z. False, with a zero point, when the ray misses the plane.
		/// </summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			Vector3 origin = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f))
				: new Vector3(screenPoint.x, screenPoint.y, -100f);
			Vector3 dir = cam != null ? cam.transform.rotation * Vector3.forward : Vector3.forward;
			Vector3 normal = rect.rotation * -Vector3.forward;
			float along = Vector3.Dot(dir, normal);
			float enter = System.Math.Abs(along) < 1e-6f ? 0f : Vector3.Dot(rect.position - origin, normal) / along;
			worldPoint = enter > 0f ? origin + dir * enter : Vector3.zero;
			return enter > 0f;
		}
	}
}
