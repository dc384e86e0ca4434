// Replacement for the tween library (DOTween-style API): tweens, sequences and their settings.
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear
	}

	public static class DOTween
	{
		public static void Init()
		{
			TweenRunner.Ensure();
		}

		public static Sequence Sequence()
		{
			var sequence = new Sequence();
			TweenRunner.Add(sequence);
			return sequence;
		}
	}

	public abstract class Tween
	{
		internal bool autoKill = true;
		internal bool killed;
		internal bool complete;
		internal TweenCallback onComplete;

		// Advances by dt seconds; returns the time left over once it has finished (0 or more), else -1.
		internal abstract float Advance(float dt);

		// Sets the end state without callbacks of its own.
		internal abstract void GoToEnd();

		// Goes to the end and calls OnComplete, once.
		internal void Finish()
		{
			if (complete)
				return;
			GoToEnd();
			complete = true;
			if (onComplete != null)
				onComplete();
		}

		public bool IsPlaying()
		{
			return !killed && !complete;
		}

		// Stops the tween; with complete it first jumps to the end and calls OnComplete.
		public void Kill(bool complete = false)
		{
			if (killed || this.complete)
				return;
			killed = true;
			if (complete)
				Finish();
		}
	}

	public class Sequence : Tween
	{
		private readonly List<Tween> tweens = new List<Tween>();
		private int index;

		internal Sequence()
		{
		}

		// Plays t after the tweens appended before it.
		public Sequence Append(Tween t)
		{
			TweenRunner.Remove(t);
			tweens.Add(t);
			return this;
		}

		internal override float Advance(float dt)
		{
			while (index < tweens.Count)
			{
				Tween t = tweens[index];
				if (t.killed || t.complete)
				{
					index++;
					continue;
				}
				dt = t.Advance(dt);
				if (t.killed)
				{
					// Its target was destroyed: the whole sequence is dropped.
					killed = true;
					return -1;
				}
				if (!t.complete)
					return -1;
				index++;
			}
			Finish();
			return dt;
		}

		internal override void GoToEnd()
		{
			for (int i = index; i < tweens.Count; i++)
			{
				if (!tweens[i].killed)
					tweens[i].Finish();
			}
			index = tweens.Count;
		}
	}

	public static class TweenSettingsExtensions
	{
		// With false the tween is kept after it finishes (not marked killed), so it can still be given to Kill.
		public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
		{
			t.autoKill = autoKill;
			return t;
		}

		// Only Linear exists: every tween runs linearly.
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}
