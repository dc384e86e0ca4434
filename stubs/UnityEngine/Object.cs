// Stand-in for the game engine (UnityEngine): the base Object (null checks, Instantiate, Destroy), attributes, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Gives the base Object a destroyed state that compares equal to null, plus queued or
	/// immediate destruction. Instantiate deep-copies the whole hierarchy of a GameObject or
	/// Component through Cloner: it copies the tree, copies fields with references remapped,
	/// places, registers and activates the clones, and returns the copy that matches the original.
	/// </summary>
	[Flags]
	public enum HideFlags
	{
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		internal bool destroyed;
		private string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			// A destroyed object's Equals(null) is false here, unlike Unity, where Equals follows
			// the same null-aware rule as ==.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object x, Object y)
		{
			bool xn = x is null || x.destroyed;
			bool yn = y is null || y.destroyed;
			if (xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		// The object goes at the end of the frame (OnDisable, OnDestroy, then it compares equal to null).
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed)
				return;
			Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, t > 0 ? Engine.Now + t : -1));
		}

		// The object goes at once.
		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		// Keeps the root of the object's hierarchy when another scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go is null && target is Component)
				go = ((Component)target).gameObject;
			if (go is null)
				return;
			// A child's root is kept here, unlike Unity, which only warns when the target is not a
			// root GameObject or a component on one.
			go.transform.root.gameObject.keep = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	// Copies a hierarchy with its components. Fields copied are the ones the engine would serialise
	// (public or [SerializeField], of a serialisable type) for game scripts, and all of them for the
	// engine's own components. References into the original hierarchy point into the clone.
	internal static class Cloner
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (srcRoot is null && original is Component)
				srcRoot = ((Component)original).gameObject;
			if (srcRoot is null)
				return (Object)original.MemberwiseCloneObject();

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(srcRoot, map, pairs);
			root.name = srcRoot.name + "(Clone)";
			foreach (var p in pairs)
				CopyFields(p.Key, p.Value, map);
			if (!(parent is null))
				root.transform.SetParent(parent, false);
			if (place)
			{
				root.transform.position = position;
				root.transform.rotation = rotation;
			}
			Engine.RegisterTree(root);
			foreach (var p in pairs)
				Engine.Activate(p.Value);
			return (Object)map[original];
		}

		private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, src.transform is RectTransform, false);
			go.active = src.active;
			go.tag = src.tag;
			go.hideFlags = src.hideFlags;
			map[src] = go;
			map[src.transform] = go.transform;
			src.transform.CopyTo(go.transform);
			foreach (Component c in src.comps)
			{
				if (c is Transform)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.hideFlags = c.hideFlags;
				if (c is Behaviour)
					((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = CloneTree(child.gameObject, map, pairs);
				cg.transform.parentT = go.transform;
				go.transform.children.Add(cg.transform);
			}
			return go;
		}

		private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (!engine && !Serialized(f))
						continue;
					object value;
					if (TryCopy(f.GetValue(src), map, !engine, out value))
						f.SetValue(dst, value);
				}
			}
		}

		private static bool Serialized(FieldInfo f)
		{
			if (f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
				return false;
			return SerializableType(f.FieldType);
		}

		private static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType)
				return true;
			if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& !typeof(Delegate).IsAssignableFrom(t);
		}

		// Objects are remapped, events get their listeners on components remapped, arrays and lists are
		// copied; other reference values are shared for game fields and left alone for engine ones.
		private static bool TryCopy(object v, Dictionary<object, object> map, bool shareOthers, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType)
				return true;
			if (v is Object)
			{
				object m;
				if (map.TryGetValue(v, out m))
					result = m;
				return true;
			}
			if (v is UnityEventBase)
			{
				result = ((UnityEventBase)v).CloneMapped(map);
				return true;
			}
			if (v is Array)
			{
				var a = (Array)v;
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					TryCopy(a.GetValue(i), map, true, out e);
					n.SetValue(e, i);
				}
				result = n;
				return true;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					object e;
					TryCopy(item, map, true, out e);
					list.Add(e);
				}
				result = list;
				return true;
			}
			return shareOthers;
		}

		private static object MemberwiseCloneObject(this Object o)
		{
			var m = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			return m.Invoke(o, null);
		}
	}
}
