// Replacement for the tween library (DOTween-style API): the hidden component that advances the tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal class TweenRunner : MonoBehaviour
	{
		private static TweenRunner instance;
		private static readonly List<Tween> tweens = new List<Tween>();

		internal static void Ensure()
		{
			if (instance != null)
				return;
			var go = new GameObject("[DOTween]");
			go.hideFlags = HideFlags.HideAndDontSave;
			Object.DontDestroyOnLoad(go);
			instance = go.AddComponent<TweenRunner>();
		}

		internal static void Add(Tween t)
		{
			Ensure();
			tweens.Add(t);
		}

		internal static void Remove(Tween t)
		{
			tweens.Remove(t);
		}

		// Tweens added during this Update start on the next frame.
		private void Update()
		{
			float dt = Time.deltaTime;
			foreach (Tween t in tweens.ToArray())
			{
				if (t.IsPlaying())
					t.Advance(dt);
				if (!t.IsPlaying())
				{
					if (t.autoKill)
						t.killed = true;
					tweens.Remove(t);
				}
			}
		}
	}
}
