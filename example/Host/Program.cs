// Example host: does the engine's part (builds the scenes, runs frames, reads typed commands)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Filled by the reader thread and drained by the main loop, so it has to be a concurrent
	/// queue. It can hold many lines while only one is taken per frame.
	/// </summary>
	static readonly ConcurrentQueue<string> input = new ConcurrentQueue<string>();

	public static void Main()
	{
		Scenes.Register();
		EngineHost.LoadScene("Loading");
		// Standard input is read on its own thread; the commands run on this one, one per frame.
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				input.Enqueue(line);
			}
			// End of input becomes a final quit, so closing standard input ends Main.
			input.Enqueue("quit");
		}) { IsBackground = true }.Start();
		while (true)
		{
			EngineHost.Frame();
			string line;
			// Takes at most one command per frame, and only after Frame has run, so every command
			// comes at least one frame after the previous one.
			if (input.TryDequeue(out line) && !Execute(line))
			{
				return;
			}
			Thread.Sleep(15);
		}
	}

	// Runs one command line; false on quit.
	static bool Execute(string line)
	{
		// Splits into at most three parts, so the third keeps its inner spaces: "type
		// Canvas/SetUserName/Input hello world" gives the text "hello world".
		string[] w = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return true;
		}
		// The rest is split again for press, drag and release: "press Canvas/Drag 10 -5" gives xy
		// ["10", "-5"].
		string[] xy = w.Length > 2 ? w[2].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
		float x = 0, y = 0, seconds = 0;
		try
		{
			switch (w[0])
			{
				case "quit":
					return false;
				case "wait":
					// The invariant culture makes "0.5" parse the same whatever the machine's
					// locale.
					if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						Console.WriteLine("usage: wait SECONDS");
					}
					else
					{
						EngineHost.Run(seconds);
					}
					return true;
				case "show":
					Show(w.Length > 1 ? w[1] : null);
					return true;
				case "click":
					// A count of 2 makes the path required, so a bare click prints the usage.
					Button button = Get<Button>(w, 2, "click PATH");
					if (button != null && !EngineHost.Click(button))
					{
						Console.WriteLine(w[1] + ": the button is inactive or not interactable");
					}
					return true;
				case "type":
					InputField field = Get<InputField>(w, 2, "type PATH TEXT");
					if (field != null)
					{
						// Missing text sets the field to empty.
						EngineHost.SetText(field, w.Length > 2 ? w[2] : string.Empty);
					}
					return true;
				case "press":
				case "drag":
				case "release":
					if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
						|| !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
					{
						Console.WriteLine("usage: " + w[0] + " PATH X Y");
						return true;
					}
					// No usage string is needed here: the xy check above already proved that w has
					// three parts.
					Transform target = Get<Transform>(w, 2, null);
					if (target != null)
					{
						Vector2 point = new Vector2(x, y);
						if (w[0] == "press") EngineHost.PointerDown(target.gameObject, point);
						if (w[0] == "drag") EngineHost.Drag(target.gameObject, point);
						if (w[0] == "release") EngineHost.PointerUp(target.gameObject, point);
					}
					return true;
			}
			// Reached only by an unknown command, since every case returns.
			Console.WriteLine("unknown command: " + w[0] + " (click, press, drag, release, type, wait, show, quit)");
		}
		catch (Exception e)
		{
			// As an engine does, an exception in the game's code is logged and the game goes on.
			Console.Error.WriteLine(e);
		}
		return true;
	}

	// The component T on the object at w[1], or null after printing one line saying why.
	static T Get<T>(string[] w, int count, string usage) where T : Component
	{
		// A null usage skips this length check and leaves the path check below to report.
		if (w.Length < count && usage != null)
		{
			Console.WriteLine("usage: " + usage);
			return null;
		}
		GameObject go = w.Length > 1 ? Find(w[1]) : null;
		if (go == null)
		{
			Console.WriteLine("no object at " + (w.Length > 1 ? w[1] : "(no path)"));
			return null;
		}
		T component = go.GetComponent<T>();
		if (component == null)
		{
			Console.WriteLine("no " + typeof(T).Name + " on " + w[1]);
		}
		return component;
	}

	// PATH: names from the scene root joined by '/', "Name#k" for the k-th same-named sibling.
	static GameObject Find(string path)
	{
		IEnumerable<Transform> level = EngineHost.Roots.Select(g => g.transform);
		Transform found = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			int k = 1;
			// Requiring hash > 0 keeps a leading '#' in the name. A suffix that is not a number
			// leaves the whole part as the name.
			int hash = part.LastIndexOf('#');
			if (hash > 0 && int.TryParse(part.Substring(hash + 1), out k))
			{
				name = part.Substring(0, hash);
			}
			// "Canvas/SkillBar/Skill#3" takes the third child named Skill under SkillBar.
			found = level.Where(t => t.name == name).Skip(k - 1).FirstOrDefault();
			if (found == null)
			{
				return null;
			}
			// Enumerating a Transform yields its direct children, which are the next level to
			// search.
			level = found.Cast<Transform>();
		}
		// found is not null here, because Split always yields at least one part and every step
		// returns on null.
		return found.gameObject;
	}

	static void Show(string path)
	{
		if (path == null)
		{
			Walk(EngineHost.Roots.Select(g => g.transform), string.Empty);
			return;
		}
		GameObject go = Find(path);
		if (go == null)
		{
			Console.WriteLine("no object at " + path);
			return;
		}
		RectTransform rt = go.GetComponent<RectTransform>();
		// UI objects report their anchored position and other objects their 3D local position.
		string position = rt != null ? Format(rt.anchoredPosition.x, rt.anchoredPosition.y)
			: Format(go.transform.localPosition.x, go.transform.localPosition.y, go.transform.localPosition.z);
		Console.WriteLine(path + " at " + position + (go.activeInHierarchy ? string.Empty : " (inactive)"));
		Print(go.transform, path);
	}

	static void Walk(IEnumerable<Transform> objects, string prefix)
	{
		// Names are counted as they come, so the first sibling prints bare and later ones as "#2",
		// "#3", the form Find accepts.
		Dictionary<string, int> seen = new Dictionary<string, int>();
		foreach (Transform t in objects.ToList())
		{
			int k;
			seen.TryGetValue(t.name, out k);
			seen[t.name] = ++k;
			Print(t, prefix + t.name + (k > 1 ? "#" + k : string.Empty));
		}
	}

	// Every active Text (as "PATH = text") and Button (with its interactable state) at t and under it.
	static void Print(Transform t, string path)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled)
		{
			// Newlines are escaped so each entry stays on one line.
			Console.WriteLine(path + " = " + (text.text ?? string.Empty).Replace("\n", "\\n"));
		}
		Button button = t.GetComponent<Button>();
		if (button != null)
		{
			Console.WriteLine(path + " [button" + (button.interactable ? "]" : ", not interactable]"));
		}
		Walk(t.Cast<Transform>(), path + "/");
	}

	/// <summary>
	/// "0.##" drops trailing zeros: 12.345 gives "12.35" and 3 gives "3".
	/// </summary>
	static string Format(params float[] v)
	{
		return "(" + string.Join(", ", v.Select(f => f.ToString("0.##", CultureInfo.InvariantCulture))) + ")";
	}
}
