// Stands in for DOTween (DG.Tweening): the entry points DOTween.To and DOTween.Sequence, the enums and delegates the scripts use.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	// 0, no ease set, is DOTween's default (out-quad).
	public enum Ease { Linear = 1, InSine, OutSine, OutBack }
	// 0, no loop type set, restarts each loop.
	public enum LoopType { Incremental = 1 }
	public enum UpdateType { Normal, Fixed }
	public enum RotateMode { Fast, FastBeyond360 }

	public static class DOTween
	{
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return TweenEngine.Add(new ValueTweener<float>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Float));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return TweenEngine.Add(new ValueTweener<Color>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Color));
		}

		// Reveals the end text from its first character on, over what is left of the start text.
		public static Tweener To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
		{
			return TweenEngine.Add(new ValueTweener<string>(null, () => getter(), v => setter(v), endValue, duration, Lerp.Text));
		}

		public static Sequence Sequence()
		{
			return TweenEngine.Add(new Sequence());
		}
	}

	// Unclamped interpolation (eases such as OutBack overshoot; incremental loops go past 1).
	internal static class Lerp
	{
		internal static float Float(float a, float b, float t) { return a + (b - a) * t; }
		internal static Vector2 Vector2(Vector2 a, Vector2 b, float t) { return new Vector2(Float(a.x, b.x, t), Float(a.y, b.y, t)); }
		internal static Vector3 Vector3(Vector3 a, Vector3 b, float t) { return new Vector3(Float(a.x, b.x, t), Float(a.y, b.y, t), Float(a.z, b.z, t)); }
		internal static Color Color(Color a, Color b, float t) { return new Color(Float(a.r, b.r, t), Float(a.g, b.g, t), Float(a.b, b.b, t), Float(a.a, b.a, t)); }

		internal static string Text(string a, string b, float t)
		{
			a = a ?? string.Empty; b = b ?? string.Empty;
			int n = (int)Math.Round(b.Length * Math.Clamp(t, 0f, 1f));
			return b.Substring(0, n) + (a.Length > n ? a.Substring(n) : string.Empty);
		}
	}

	// Easing curves: progress 0..1 in, eased progress out.
	internal static class EaseCurve
	{
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease) {
			case Ease.Linear: return t;
			case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI * 0.5f);
			case Ease.OutSine: return MathF.Sin(t * MathF.PI * 0.5f);
			case Ease.OutBack: { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
			default: return -t * (t - 2f);   // no ease chosen: DOTween's default, out-quad
			}
		}
	}
}
