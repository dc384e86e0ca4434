// Stand-in for the game engine (UnityEngine): UI components (Graphic, Image, Text, Button, InputField, GridLayoutGroup, BaseVertexEffect) and UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners run in the order added. When a hierarchy is cloned, a listener that is a method of a
	// component or object (e.g. AddListener(view.OnClick)) goes with it, remapped into the clone; other
	// listeners (lambdas) are the clone's own runtime ones, so they are not copied.
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();

		internal void Add(Delegate d)
		{
			if (d != null)
				calls.Add(d);
		}

		public void RemoveAllListeners()
		{
			calls.Clear();
		}

		internal UnityEventBase CloneMapped(IDictionary<object, object> map)
		{
			var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Delegate d in calls)
			{
				if (!(d.Target is Object))
					continue;
				object target;
				if (map.TryGetValue(d.Target, out target))
					e.calls.Add(Delegate.CreateDelegate(d.GetType(), target, d.Method));
				else
					e.calls.Add(d);
			}
			return e;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			Add(call);
		}

		public void Invoke()
		{
			foreach (Delegate d in calls.ToArray())
				((UnityAction)d)();
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in calls.ToArray())
				((UnityAction<T0>)d)(arg0);
		}
	}
}

namespace UnityEngine
{
	public enum FontStyle
	{
		Normal
	}

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		private Color graphicColor = Color.white;

		public virtual Color color
		{
			get { return graphicColor; }
			set { graphicColor = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		private float fill = 1f;

		// 0 to 1.
		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public FontStyle fontStyle = FontStyle.Normal;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		public class OnChangeEvent : UnityEvent<string>
		{
		}

		private string value = string.Empty;
		public Text textComponent;
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();

		// Setting a different text shows it in textComponent and runs onValueChanged.
		public string text
		{
			get { return value; }
			set
			{
				string v = value ?? string.Empty;
				if (this.value == v)
					return;
				this.value = v;
				if (textComponent != null)
					textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public abstract class LayoutGroup : UIBehaviour
	{
	}

	// Keeps its cell size; there is no layout pass.
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
	}

	// A vertex effect of the old UI: ModifyVertices is never called here, as nothing is drawn.
	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}
