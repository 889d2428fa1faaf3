// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// the widgets keep their values, a button's click calls its listeners, a cross-fade moves the alpha
// over time; nothing is drawn.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { _listeners.Add(call); }

		public void Invoke()
		{
			foreach(UnityAction call in _listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		/// <summary>
		/// Tweens color.a here; Unity's CrossFadeAlpha tweens the CanvasRenderer's alpha instead
		/// and leaves color unchanged.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			StartCoroutine(FadeAlpha(alpha, duration, ignoreTimeScale));
		}

		private IEnumerator FadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			float from = color.a;
			float t = 0f;
			while(t < duration)
			{
				t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				color.a = Mathf.Lerp(from, alpha, t / duration);
				yield return null;
			}
			color.a = alpha;
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic { }

	public class Button : MonoBehaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent : Events.UnityEvent { }
	}

	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
	}
}
