// Stands in for DOTween's shortcut extensions (transform and UI modules): the DO* calls the scripts make on engine objects.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Make<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration,
			Func<T, T, float, T> lerp, Func<T, T, T> fixEnd = null)
		{
			return TweenEngine.Add(new ValueTweener<T>(target, getter, setter, endValue, duration, lerp, fixEnd));
		}

		static float Snap(float v, bool snapping) { return snapping ? MathF.Round(v) : v; }

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Make(target, () => target.localPosition,
				v => target.localPosition = new Vector3(Snap(v.x, snapping), Snap(v.y, snapping), Snap(v.z, snapping)),
				endValue, duration, Lerp.Vector3);
		}

		/// <summary>
		/// Snapping has no default value here, unlike DOTween's DOLocalMoveY, where it is optional
		/// and false by default.
		/// </summary>
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping)
		{
			return Make(target, () => target.localPosition.y, y => {
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(p.x, Snap(y, snapping), p.z);
			}, endValue, duration, Lerp.Float);
		}

		// Fast turns each axis the short way (at most 180 degrees); FastBeyond360 goes to the given angles as they are.
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			// Any mode other than FastBeyond360 takes the short turn on each axis. DOTween's
			// WorldAxisAdd and LocalAxisAdd instead add the given angles to the current rotation.
			return Make(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v),
				endValue, duration, Lerp.Vector3, (from, to) => mode == RotateMode.FastBeyond360 ? to
					: new Vector3(from.x + ShortAngle(from.x, to.x), from.y + ShortAngle(from.y, to.y), from.z + ShortAngle(from.z, to.z)));
		}

		static float ShortAngle(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return d;
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp.Vector3);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Make(target, () => target.localScale.y, y => {
				Vector3 s = target.localScale;
				target.localScale = new Vector3(s.x, y, s.z);
			}, endValue, duration, Lerp.Float);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, Lerp.Float);
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return Make(target, () => target.color.a, a => {
				Color c = target.color;
				target.color = new Color(c.r, c.g, c.b, a);
			}, endValue, duration, Lerp.Float);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			return Make(target, () => target.fillAmount, f => target.fillAmount = f, Math.Clamp(endValue, 0f, 1f), duration, Lerp.Float);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, Lerp.Vector2);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
		{
			return Make(target, () => target.anchoredPosition.x,
				x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, Lerp.Float);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
		{
			return Make(target, () => target.anchoredPosition.y,
				y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, Lerp.Float);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			return Make(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Lerp.Vector2);
		}
	}
}
