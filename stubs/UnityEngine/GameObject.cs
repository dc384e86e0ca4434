// Stand-in for the game engine (UnityEngine): GameObject (components, activation, lookup, messages).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool active = true;
		internal bool isPrefab;
		internal bool keep;
		internal bool registered;
		private string objectTag = "Untagged";

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		// A UI object: new GameObject("name", typeof(RectTransform)) gives it a RectTransform.
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, true)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool rect, bool register)
		{
			this.name = name;
			isPrefab = Engine.prefabMaking > 0;
			tr = rect ? new RectTransform() : new Transform();
			tr.go = this;
			comps.Add(tr);
			if (register)
				Engine.Register(this);
		}

		public Transform transform
		{
			get { return tr; }
		}

		public string tag
		{
			get { return objectTag; }
			// Any string is accepted as a tag here; Unity throws a UnityException when the tag is
			// not defined in the tag manager.
			set { objectTag = value; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (tr.parentT is null || tr.parentT.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Awake and OnEnable run at once when the object is active (after the build during a scene build).
		// An object holds one Renderer: adding a second gives null.
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return tr;
			if (componentType == typeof(RectTransform))
			{
				MakeRect();
				return tr;
			}
			if (typeof(Renderer).IsAssignableFrom(componentType) && GetComponent<Renderer>() != null)
			{
				Debug.LogError(name + " already has a Renderer: no " + componentType.Name + " added");
				return null;
			}
			if (typeof(UIBehaviour).IsAssignableFrom(componentType))
				MakeRect();
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.Activate(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (registered)
				Engine.Register(c);
		}

		// Turns the Transform into a RectTransform in place (same parent, children and local values).
		internal void MakeRect()
		{
			if (tr is RectTransform)
				return;
			var rt = new RectTransform();
			rt.go = this;
			tr.CopyTo(rt);
			rt.parentT = tr.parentT;
			if (!(rt.parentT is null))
				rt.parentT.children[rt.parentT.children.IndexOf(tr)] = rt;
			rt.children.AddRange(tr.children);
			foreach (Transform child in rt.children)
				child.parentT = rt;
			tr.destroyed = true;
			comps[0] = rt;
			tr = rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		// Self first, then the children depth first; inactive objects only when asked.
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.comps)
			{
				if (c is T)
					list.Add((T)(object)c);
			}
			foreach (Transform child in go.tr.children)
				Collect(child.go, includeInactive, list);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, true, options, false);
		}

		public void SendMessageUpwards(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, true);
		}

		// An active object of the running scenes by name, or by a path "Root/Child/..." from a root.
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.Objects())
				{
					if (root.tr.parentT is null && root.name == parts[0])
					{
						Transform t = parts.Length > 1 ? root.tr.Find(parts[1]) : root.tr;
						if (!(t is null) && t.go.activeInHierarchy)
							return t.go;
					}
				}
				return null;
			}
			foreach (GameObject go in Engine.Objects())
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object carries, defined or not, gives an empty array here; Unity
			// throws a UnityException for a tag not defined in the tag manager.
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects())
			{
				if (go.objectTag == tag && go.activeInHierarchy)
					list.Add(go);
			}
			return list.ToArray();
		}
	}
}
