// Stands in for DOTween's TweenSettingsExtensions and TweenExtensions: settings, callbacks, control and sequence building.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null) t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t != null && !t.started) { t.delay = delay; t.delayLeft = delay; }
			return t;
		}

		// -1 loops forever; 0 or 1 plays once.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t != null && !t.started) { t.loops = loops < 0 ? -1 : System.Math.Max(1, loops); t.loopType = loopType; }
			return t;
		}

		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			return SetUpdate(t, UpdateType.Normal, isIndependentUpdate);
		}

		public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
		{
			if (t != null) { t.updateType = updateType; t.isIndependentUpdate = isIndependentUpdate; }
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onUpdate = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			if (s != null && t != null) s.Add(s.Duration, t, null);
			return s;
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			if (s != null && t != null) s.Add(atPosition, t, null);
			return s;
		}

		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
		{
			if (s != null && callback != null) s.Add(atPosition, null, callback);
			return s;
		}
	}

	public static class TweenExtensions
	{
		// Kill(true) first jumps to the end and completes; a plain Kill never calls OnComplete.
		public static void Kill(this Tween t, bool complete = false)
		{
			// A tween nested in a sequence is killed here like any other. DOTween refuses direct
			// control calls on nested tweens and logs a warning instead.
			if (t != null) t.DoKill(complete);
		}

		public static bool IsActive(this Tween t) { return t != null && t.active; }

		public static bool IsPlaying(this Tween t) { return t != null && t.active && t.playing; }

		public static T Pause<T>(this T t) where T : Tween
		{
			if (t != null && t.active) t.playing = false;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null && t.active) t.playing = true;
			return t;
		}

		public static void TogglePause(this Tween t)
		{
			if (t != null && t.active) t.playing = !t.playing;
		}
	}
}
