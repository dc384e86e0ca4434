// Stand-in for the game engine (UnityEngine): the frame loop, life cycle, coroutines, scenes, host surface, Time, Application, Resources, Debug, Random.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	// What the host does in the engine's place: scenes, prefabs, frames and player input.
	public static class EngineHost
	{
		// Registers a scene under a name; build runs each time the scene loads. Objects created while build runs
		// belong to that scene, and their Awake/OnEnable run (in creation order) only after build returns.
		public static void RegisterScene(string name, Action build)
		{
			Engine.scenes[name] = build;
		}

		// Loads a registered scene now: destroys the current scene's objects (not DontDestroyOnLoad ones), builds it.
		public static void LoadScene(string name)
		{
			Action build;
			if (!Engine.scenes.TryGetValue(name, out build))
				throw new ArgumentException("Scene '" + name + "' is not registered.");
			foreach (GameObject root in SceneRoots(false))
				Engine.DestroyNow(root);
			Engine.building++;
			try
			{
				build();
			}
			finally
			{
				Engine.building--;
			}
			if (Engine.building == 0)
			{
				Component[] list = Engine.deferred.ToArray();
				Engine.deferred.Clear();
				foreach (Component c in list)
					c.ready = true;
				foreach (Component c in list)
					Engine.UpdateState(c);
			}
		}

		// Objects created while make runs form a prefab: outside any scene, they never run.
		public static GameObject Prefab(Func<GameObject> make)
		{
			Engine.prefabMaking++;
			try
			{
				return make();
			}
			finally
			{
				Engine.prefabMaking--;
			}
		}

		// One frame: scene activation, Start, fixed steps, Update, Invoke, coroutines, destroys.
		public static void Frame()
		{
			double now = Engine.Now;
			Time.frameDelta = Engine.lastFrame < 0 ? 0f : (float)(now - Engine.lastFrame);
			Engine.lastFrame = now;
			Engine.frameCount++;

			foreach (AsyncOperation op in Engine.loads.ToArray())
			{
				if (op.allowSceneActivation)
				{
					Engine.loads.Remove(op);
					LoadScene(op.scene);
					op.done = true;
				}
			}

			for (int pass = 0; pass < 10 && Engine.RunStarts(); pass++)
			{
			}

			Engine.fixedAccum = Math.Min(Engine.fixedAccum + Time.frameDelta, 0.34);
			while (Engine.fixedAccum >= Time.fixedDeltaTime)
			{
				Engine.fixedAccum -= Time.fixedDeltaTime;
				Engine.fixedSteps++;
				Time.inFixed = true;
				try
				{
					Engine.CallAll("FixedUpdate");
					Engine.RunCoroutines(true);
				}
				finally
				{
					Time.inFixed = false;
				}
			}

			// FixedUpdate and Update are the only per-frame messages called; LateUpdate, which
			// Unity calls on every active behaviour after Update, never runs here.
			Engine.CallAll("Update");

			foreach (Engine.PendingInvoke inv in Engine.invokes.ToArray())
			{
				// Due times are checked against the real-time clock; Unity times Invoke in scaled
				// game time, so a time scale of zero holds it back there.
				if (inv.due <= Engine.Now)
				{
					Engine.invokes.Remove(inv);
					MethodInfo m = inv.target != null ? Engine.FindMethod(inv.target.GetType(), inv.method) : null;
					if (m != null)
						Engine.Call(inv.target, m);
					else if (inv.target != null)
						Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
				}
			}

			Engine.RunCoroutines(false);
			Engine.RunDestroys();
		}

		// Runs frames in real time for the given seconds (about 60 a second); at least one frame.
		public static void Run(float seconds)
		{
			double end = Engine.Now + seconds;
			do
			{
				double next = Engine.Now + 1.0 / 60.0;
				Frame();
				double wait = Math.Min(next, end) - Engine.Now;
				if (wait > 0)
					Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
			while (Engine.Now < end);
		}

		// Root objects of the loaded scene, then the ones kept by DontDestroyOnLoad.
		public static IEnumerable<GameObject> Roots
		{
			get
			{
				var list = SceneRoots(false);
				list.AddRange(SceneRoots(true));
				return list;
			}
		}

		private static List<GameObject> SceneRoots(bool kept)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects())
			{
				if (go.tr.parentT is null && go.keep == kept)
					list.Add(go);
			}
			return list;
		}

		// Clicks a button: its onClick runs only if the button is active in the hierarchy and interactable.
		public static bool Click(Button button)
		{
			if (button == null || !button.IsActive() || !button.interactable)
				return false;
			try
			{
				button.onClick.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		private static PointerEventData press;
		private static bool dragging;

		// Pointer events at a screen point, to every enabled component on target that implements the handler.
		public static void PointerDown(GameObject target, Vector2 screenPosition)
		{
			press = new PointerEventData(screenPosition);
			dragging = false;
			Send<IPointerDownHandler>(target, h => h.OnPointerDown(press));
		}

		public static void Drag(GameObject target, Vector2 screenPosition)
		{
			Move(screenPosition);
			if (!dragging)
			{
				dragging = true;
				Send<IBeginDragHandler>(target, h => h.OnBeginDrag(press));
			}
			Send<IDragHandler>(target, h => h.OnDrag(press));
		}

		public static void PointerUp(GameObject target, Vector2 screenPosition)
		{
			Move(screenPosition);
			Send<IPointerUpHandler>(target, h => h.OnPointerUp(press));
			Send<IEndDragHandler>(target, h => h.OnEndDrag(press));
			dragging = false;
		}

		private static void Move(Vector2 screenPosition)
		{
			if (press == null)
				press = new PointerEventData(screenPosition);
			press.position = screenPosition;
		}

		private static void Send<T>(GameObject target, Action<T> call)
		{
			if (target == null || !target.activeInHierarchy)
				return;
			foreach (Component c in target.comps.ToArray())
			{
				if (!(c is T) || (c is Behaviour && !((Behaviour)c).isActiveAndEnabled))
					continue;
				try
				{
					call((T)(object)c);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		// Sets an InputField's text as a player typing it would: onValueChanged, then onEndEdit.
		public static void SetText(InputField field, string text)
		{
			if (field == null || !field.IsActive() || !field.interactable)
				return;
			try
			{
				field.text = text;
				field.onEndEdit.Invoke(field.text);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	// The engine's state and life-cycle rules.
	internal static class Engine
	{
		internal struct PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public double due;
		}

		private static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static double Now
		{
			get { return clock.Elapsed.TotalSeconds; }
		}

		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Component> deferred = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static int building;
		internal static int prefabMaking;
		internal static int frameCount;
		internal static int fixedSteps;
		internal static double fixedAccum;
		internal static double lastFrame = -1;

		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static readonly HashSet<string> reported = new HashSet<string>();

		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed)
					yield return go;
			}
		}

		internal static void Register(GameObject go)
		{
			go.registered = true;
			if (!go.isPrefab)
				objects.Add(go);
		}

		internal static void Register(Component c)
		{
			if (!c.go.isPrefab && c is Behaviour)
				components.Add(c);
		}

		internal static void RegisterTree(GameObject go)
		{
			Register(go);
			foreach (Component c in go.comps)
				Register(c);
			foreach (Transform child in go.tr.children)
				RegisterTree(child.go);
		}

		// A new component starts its life: never in a prefab, after the build during a scene build, else now.
		internal static void Activate(Component c)
		{
			if (c.go.isPrefab)
				return;
			if (building > 0)
			{
				deferred.Add(c);
				return;
			}
			c.ready = true;
			UpdateState(c);
		}

		// Awake once the object is active; OnEnable / OnDisable as active-and-enabled changes.
		internal static void UpdateState(Component c)
		{
			if (!c.ready || c.destroyed || c is Transform)
				return;
			if (!c.awoken)
			{
				if (!c.go.activeInHierarchy)
					return;
				c.awoken = true;
				Call(c, "Awake");
			}
			bool want = !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabledFlag);
			if (want && !c.isOn)
			{
				c.isOn = true;
				Call(c, "OnEnable");
			}
			else if (!want && c.isOn)
			{
				c.isOn = false;
				if (!c.go.activeInHierarchy && c is MonoBehaviour)
					StopCoroutines((MonoBehaviour)c);
				Call(c, "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
				UpdateState(c);
			foreach (Transform child in go.tr.children.ToArray())
				RefreshTree(child.go);
		}

		internal static bool RunStarts()
		{
			bool any = false;
			foreach (Component c in components.ToArray())
			{
				if (c.isOn && !c.started && !c.destroyed)
				{
					any = true;
					c.started = true;
					Call(c, "Start");
				}
			}
			return any;
		}

		internal static void CallAll(string message)
		{
			foreach (Component c in components.ToArray())
			{
				if (!c.isOn || c.destroyed)
					continue;
				MethodInfo m = FindMethod(c.GetType(), message);
				if (m == null)
					continue;
				if (!c.started)
				{
					c.started = true;
					Call(c, "Start");
					if (!c.isOn || c.destroyed)
						continue;
				}
				Call(c, m);
			}
		}

		internal static void Call(Component c, string message)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m != null)
				Call(c, m);
		}

		// Calls a message; an exception is logged (once per place) and the loop goes on, as in the engine.
		internal static void Call(Component c, MethodInfo m)
		{
			if (m == null)
				return;
			try
			{
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
				if (m.Name == "Start" && r is IEnumerator && c is MonoBehaviour)
					((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
			catch (Exception e)
			{
				Report(e, c.GetType().Name + "." + m.Name);
			}
		}

		internal static void Report(Exception e, string where)
		{
			// A repeat of the same exception type and message from the same place is logged only
			// once here, while Unity logs every occurrence.
			if (reported.Add(where + "|" + e.GetType().Name + "|" + e.Message))
				Debug.LogError(where + ": " + e);
		}

		// A parameterless instance method of any access, looked up from the type to its bases.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					break;
			}
			methods[key] = m;
			return m;
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool upwards)
		{
			bool received = false;
			for (GameObject g = go; !(g is null); g = upwards && !(g.tr.parentT is null) ? g.tr.parentT.go : null)
			{
				if (!g.activeInHierarchy)
					continue;
				foreach (Component c in g.comps.ToArray())
				{
					if (!(c is MonoBehaviour))
						continue;
					MethodInfo m = null;
					object[] args = null;
					if (hasValue && value != null)
					{
						for (Type t = c.GetType(); t != null && m == null && t != typeof(Object); t = t.BaseType)
						{
							foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							{
								ParameterInfo[] ps = mi.GetParameters();
								if (mi.Name == name && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
								{
									m = mi;
									args = new[] { value };
									break;
								}
							}
						}
					}
					if (m == null)
						m = FindMethod(c.GetType(), name);
					if (m == null)
						continue;
					received = true;
					try
					{
						m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// Destroys at once: OnDisable, then OnDestroy for what had woken, then it is gone.
		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed)
				return;
			if (o is GameObject)
			{
				var go = (GameObject)o;
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.comps.ToArray())
						Disable(c);
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.comps.ToArray())
					{
						if (c.awoken && !c.destroyed)
							Call(c, "OnDestroy");
					}
				}
				if (!(go.tr.parentT is null))
					go.tr.parentT.children.Remove(go.tr);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.comps)
					{
						c.destroyed = true;
						components.Remove(c);
					}
					objects.Remove(g);
				}
			}
			else if (o is Component && !(o is Transform))
			{
				var c = (Component)o;
				Disable(c);
				if (c.awoken)
					Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.comps.Remove(c);
				components.Remove(c);
			}
			else if (!(o is Component))
			{
				o.destroyed = true;
			}
		}

		private static void Disable(Component c)
		{
			if (c is MonoBehaviour)
				StopCoroutines((MonoBehaviour)c);
			if (c.isOn)
			{
				c.isOn = false;
				Call(c, "OnDisable");
			}
		}

		private static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.tr.children)
				Collect(child.go, all);
		}

		internal static void RunDestroys()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (var item in destroyQueue.ToArray())
				{
					if (item.Value < 0 || item.Value <= Now)
					{
						destroyQueue.Remove(item);
						DestroyNow(item.Key);
						any = true;
					}
				}
				if (!any)
					break;
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner == owner)
					c.done = true;
			}
		}

		// Resumes every coroutine whose wait is over: the fixed-step ones, or the others after Update.
		internal static void RunCoroutines(bool fixedStep)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if ((c.wait is WaitForFixedUpdate) != fixedStep)
					continue;
				if (Ready(c))
					Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		private static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is WaitForSeconds)
				return Now >= c.until;
			if (w is WaitForFixedUpdate)
				return fixedSteps > c.mark;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			return frameCount > c.mark;
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.
		internal static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					c.done = true;
					Report(e, c.owner.GetType().Name + " coroutine");
					return;
				}
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.stack.Push((IEnumerator)y);
					continue;
				}
				c.wait = y;
				c.mark = y is WaitForFixedUpdate ? fixedSteps : frameCount;
				// The wait counts real seconds from the clock; Unity's WaitForSeconds counts
				// scaled game time, and WaitForSecondsRealtime is its unscaled form.
				if (y is WaitForSeconds)
					c.until = Now + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int mark;
		internal double until;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	// Waits real seconds.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// A scene load: held at progress 0.9 while allowSceneActivation is false; the scene activates at
	// the next frame once allowed, and isDone becomes true.
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal bool done;

		public bool isDone
		{
			get { return done; }
		}

		// The scene is ready at once: 0.9 while its activation is held, 1 once done.
		public float progress
		{
			get { return done ? 1f : 0.9f; }
		}

		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Application
	{
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			if (!Engine.scenes.ContainsKey(levelName))
			{
				Debug.LogError("Scene '" + levelName + "' couldn't be loaded because it has not been registered.");
				return null;
			}
			var op = new AsyncOperation { scene = levelName };
			Engine.loads.Add(op);
			return op;
		}
	}

	public static class Time
	{
		internal static float frameDelta;
		internal static bool inFixed;

		// Real seconds since the previous frame (the fixed step inside FixedUpdate).
		public static float deltaTime
		{
			// The frame value is the unscaled real time between frames, with no time scale and no
			// cap; Unity scales Time.deltaTime by Time.timeScale and clamps it to
			// Time.maximumDeltaTime.
			get { return inFixed ? fixedDeltaTime : frameDelta; }
		}

		/// <summary>
		/// This is read-only here and stays 0.02; in Unity, 0.02 is only the default and
		/// Time.fixedDeltaTime can be set.
		/// </summary>
		public static float fixedDeltaTime { get; } = 0.02f;
	}

	public class TextAsset : Object
	{
		private readonly byte[] data;

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public byte[] bytes
		{
			get { return data; }
		}
	}

	public static class Resources
	{
		// A TextAsset from <app folder>/Resources/<path>.bytes, or null when there is none.
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Only TextAsset requests are served, and only from .bytes files, and every other type
			// gives null; Unity's Resources.Load returns any asset type and also makes TextAssets
			// from files such as .txt or .json.
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			if (!File.Exists(file))
				return null;
			return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
		}

		/// <summary>
		/// This does nothing here; in Unity it frees the asset's loaded data from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// The operation is finished at once here, with no asset unloaded; Unity's operation
			// unloads assets that are no longer referenced and runs asynchronously.
			return new AsyncOperation { done = true };
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}
	}

	public static class Random
	{
		private static readonly System.Random rng = new System.Random();

		// max excluded.
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}

		// max included.
		public static float Range(float min, float max)
		{
			return min + value * (max - min);
		}

		// 0 to 1, both included.
		public static float value
		{
			get { return (float)(rng.Next() / (double)(int.MaxValue - 1)); }
		}
	}
}
