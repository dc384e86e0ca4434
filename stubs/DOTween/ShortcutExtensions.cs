// Replacement for the tween library (DOTween-style API): the DO* shortcuts on engine objects.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tween DOColor(this Image target, Color endValue, float duration)
		{
			return ValueTween<Color>.Start(target, () => target.color, v => target.color = v, Color.Lerp, endValue, duration);
		}

		public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return ValueTween<Vector2>.Start(target, () => target.anchoredPosition, v => target.anchoredPosition = v,
				(a, b, f) =>
				{
					Vector3 r = Vector3.Lerp(new Vector3(a.x, a.y, 0f), new Vector3(b.x, b.y, 0f), f);
					return new Vector2(r.x, r.y);
				}, endValue, duration);
		}

		public static Tween DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
		{
			return ValueTween<Vector3>.Start(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = v, Vector3.Lerp, endValue, duration);
		}

		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return ValueTween<Vector3>.Start(target, () => target.localPosition, v => target.localPosition = v, Vector3.Lerp, endValue, duration);
		}
	}

	// Moves one value linearly from what it is when the tween starts playing to the end value over the duration.
	internal class ValueTween<T> : Tween
	{
		private UnityEngine.Object target;
		private Func<T> get;
		private Action<T> set;
		private Func<T, T, float, T> lerp;
		private T from;
		private T to;
		private float duration;
		private float elapsed;
		private bool started;

		internal static Tween Start(UnityEngine.Object target, Func<T> get, Action<T> set, Func<T, T, float, T> lerp, T to, float duration)
		{
			var t = new ValueTween<T> { target = target, get = get, set = set, lerp = lerp, to = to, duration = duration };
			TweenRunner.Add(t);
			return t;
		}

		internal override float Advance(float dt)
		{
			if (target == null)
			{
				killed = true;
				return -1;
			}
			if (!started)
			{
				from = get();
				started = true;
			}
			elapsed += dt;
			// The value moves at a constant rate, as with Ease.Linear; DOTween's own tweens use
			// Ease.OutQuad by default unless another default ease has been set.
			if (elapsed < duration)
			{
				set(lerp(from, to, elapsed / duration));
				return -1;
			}
			Finish();
			return elapsed - duration;
		}

		internal override void GoToEnd()
		{
			if (target != null)
				set(to);
		}
	}
}
