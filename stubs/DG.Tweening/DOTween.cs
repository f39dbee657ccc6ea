// Stand-in for the DOTween animation plug-in: the shortcut tweens src starts, run linearly on the engine's frame loop from the value they find when they start.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public class Tweener
	{
		static readonly List<Tweener> running = new List<Tweener>();

		readonly UnityEngine.Object target;
		readonly float duration;
		readonly Func<Action<float>> start;
		Action<float> apply;
		float elapsed;

		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> start)
		{
			this.target = target;
			this.duration = duration;
			this.start = start;
			running.Add(this);
			EngineLoop.Tick -= Step;
			EngineLoop.Tick += Step;
		}

		static void Step()
		{
			foreach (Tweener tween in running.ToArray())
			{
				if (tween.target == null)
				{
					running.Remove(tween);
					continue;
				}
				if (tween.apply == null)
				{
					tween.apply = tween.start();
				}
				tween.elapsed += Time.deltaTime;
				// Progress is linear in this stub, unlike DOTween, whose tweens use an OutQuad
				// ease unless another ease is set.
				float p = tween.duration > 0f ? Math.Min(1f, tween.elapsed / tween.duration) : 1f;
				tween.apply(p);
				if (p >= 1f)
				{
					running.Remove(tween);
				}
			}
		}

		internal static float Lerp(float from, float to, float p)
		{
			return from + (to - from) * p;
		}

		internal static Color Lerp(Color from, Color to, float p)
		{
			return new Color(Lerp(from.r, to.r, p), Lerp(from.g, to.g, p), Lerp(from.b, to.b, p), Lerp(from.a, to.a, p));
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Color from = target.color;
				return p => target.color = Tweener.Lerp(from, endValue, p);
			});
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Color from = target.color;
				return p => target.color = Tweener.Lerp(from, endValue, p);
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 from = target.localScale;
				return p => target.localScale = new Vector3(Tweener.Lerp(from.x, endValue, p), Tweener.Lerp(from.y, endValue, p), Tweener.Lerp(from.z, endValue, p));
			});
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.localScale.x;
				return p => target.localScale = new Vector3(Tweener.Lerp(from, endValue, p), target.localScale.y, target.localScale.z);
			});
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				float from = target.position.y;
				return p => target.position = new Vector3(target.position.x, Tweener.Lerp(from, endValue, p), target.position.z);
			});
		}
	}
}
