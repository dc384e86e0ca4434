using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;

/// <summary>
/// Actions pushed from any thread, run on the main thread by this component's Update once due.
/// Delays are real seconds. An action pushed while the queue runs waits for the next frame.
/// </summary>
public class ExecuteQueues : MonoBehaviour
{
	private struct Item
	{
		public Action action;
		public double due;
	}

	private static List<Item> queue = new List<Item>();

	private static object lockobj = new object();

	private static Stopwatch clock = Stopwatch.StartNew();

	public static void Push(Action action)
	{
		Push(action, 0);
	}

	public static void Push(Action action, float seconds)
	{
		lock (lockobj)
		{
			queue.Add(new Item{action = action, due = clock.Elapsed.TotalSeconds + seconds});
		}
	}

	void Update()
	{
		List<Item> due = new List<Item>();
		lock (lockobj)
		{
			double now = clock.Elapsed.TotalSeconds;
			for (int i = 0; i < queue.Count; i++)
			{
				if (queue[i].due <= now)
				{
					due.Add(queue[i]);
					queue.RemoveAt(i);
					i--;
				}
			}
		}
		// Earliest due first; equal times keep the order they were pushed in.
		foreach (Item item in due.OrderBy(x => x.due))
		{
			try
			{
				item.action();
			}
			catch (Exception e)
			{
				UnityEngine.Debug.Log(e);
			}
		}
	}
}
