// Stand-in for the game engine (UnityEngine): Component, Behaviour, MonoBehaviour, Transform, RectTransform, Camera, SpriteRenderer, Animator.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		// Life-cycle state kept by the engine loop.
		internal bool ready;
		internal bool awoken;
		internal bool isOn;
		internal bool started;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.tr; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return go.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return go.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		// Turning it off or on runs OnDisable / OnEnable when the object is active.
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				Engine.UpdateState(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return isOn; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine at once up to its first yield; it then goes on each frame as its yields say.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new ArgumentNullException("routine");
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this)
				routine.done = true;
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}

		// Calls the method of that name (no arguments) after time real seconds.
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { target = this, method = methodName, due = Engine.Now + time });
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		// World position: the parents' positions plus the local one (no rotation or scale applied).
		public Vector3 position
		{
			get { return parentT is null ? localPos : parentT.position + localPos; }
			set { localPos = parentT is null ? value : value - parentT.position; }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!(t.parentT is null))
					t = t.parentT;
				return t;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		// Appends to the new parent's children; worldPositionStays keeps the world position.
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 wp = position;
			Quaternion wr = rotation;
			if (!(parentT is null))
				parentT.children.Remove(this);
			parentT = parent;
			if (!(parent is null))
				parent.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
			}
			Engine.RefreshTree(go);
		}

		// A direct child by name (inactive ones too), or a path "Child/Grandchild".
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.name == part)
					{
						next = c;
						break;
					}
				}
				if (next is null)
					return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		internal virtual void CopyTo(Transform other)
		{
			other.localPos = localPos;
			other.localRot = localRot;
			other.localScl = localScl;
		}
	}

	// The Transform of a UI object. Its anchoredPosition3D is its localPosition (anchors at the
	// parent's centre), anchoredPosition the x and y of it.
	public sealed class RectTransform : Transform
	{
		private Vector2 size = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPos.x, localPos.y); }
			set { localPos = new Vector3(value.x, value.y, localPos.z); }
		}

		public Vector3 anchoredPosition3D
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector2 sizeDelta
		{
			get { return size; }
			set { size = value; }
		}

		internal override void CopyTo(Transform other)
		{
			base.CopyTo(other);
			var r = other as RectTransform;
			if (!(r is null))
			{
				r.size = size;
			}
		}
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		// The first enabled camera tagged or named MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Component c in Engine.components)
				{
					var cam = c as Camera;
					if (cam is null || !cam.isOn || cam.destroyed)
						continue;
					if (cam.tag == "MainCamera" || cam.name == "MainCamera" || cam.name == "Main Camera")
						return cam;
					if (first is null)
						first = cam;
				}
				return first;
			}
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}

	public class Renderer : Component
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	// Keeps the parameters set on it; no animation ever plays.
	public sealed class Animator : Behaviour
	{
		private Dictionary<string, int> ints = new Dictionary<string, int>();
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name)
		{
			bools[name] = true;
		}

		public void SetInteger(string name, int value)
		{
			ints[name] = value;
		}
	}
}
