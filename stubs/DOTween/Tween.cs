// Stands in for DOTween's Tween/Tweener: a timeline with delay, loops, ease, update mode and callbacks, advanced by TweenEngine.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal Ease ease;
		internal float delay, delayLeft, position;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal UpdateType updateType;
		internal bool isIndependentUpdate, started, active = true, playing = true;
		internal Sequence parent;
		internal TweenCallback onUpdate, onComplete;

		// Sums of float frame times fall a hair short (50 x 0.02f < 1): points within this much count as reached.
		internal const float Epsilon = 1e-4f;

		internal Tween() { }

		internal abstract float Duration { get; }
		internal abstract void Startup();
		internal abstract void Render(float from, float to);     // positions inside the current loop
		internal virtual void RestartLoop() { }
		internal virtual bool TargetLost { get { return false; } }
		internal virtual void KillNested() { }

		internal float FullDuration { get { return delay + (loops < 0 ? float.PositiveInfinity : Duration * loops); } }

		// Moves the timeline on by dt seconds: delay first, then loop after loop; completes after the last loop.
		internal void Advance(float dt)
		{
			if (!active) return;
			if (delayLeft > 0f) {
				delayLeft -= dt;
				if (delayLeft > Epsilon) return;
				dt = Math.Max(0f, -delayLeft);
				delayLeft = 0f;
			}
			if (!started) { started = true; Startup(); }
			float d = Duration;
			while (true) {
				float next = position + dt;
				float from = position;
				if (next < d - Epsilon) { position = next; Render(from, next); break; }
				position = d;
				Render(from, d);
				if (!active) return;
				dt = Math.Max(0f, next - d);
				completedLoops++;
				if ((loops >= 0 && completedLoops >= loops) || d <= Epsilon) { Finish(); return; }
				position = 0f;
				RestartLoop();
			}
			if (active) Fire(onUpdate);
		}

		void Finish()
		{
			Fire(onUpdate);
			if (!active) return;
			playing = false;
			Fire(onComplete);
			if (parent == null) active = false;
		}

		internal void DoKill(bool complete)
		{
			if (!active) return;
			if (complete) {
				delayLeft = 0f;
				if (!started) { started = true; Startup(); }
				if (loops < 0) loops = completedLoops + 1;
				completedLoops = loops - 1;
				float from = position;
				position = Duration;
				Render(from, position);
				completedLoops = loops;
				if (active) Finish();
			}
			active = false;
			playing = false;
			KillNested();
		}

		// DOTween's safe mode: an exception in a callback is reported and the tween goes on.
		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e); }
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener() { }
	}

	// A tweener over one value reached through a getter and a setter; the start value is read when the delay is over.
	internal sealed class ValueTweener<T> : Tweener
	{
		readonly UnityEngine.Object target;
		readonly Func<T> getter;
		readonly Action<T> setter;
		readonly Func<T, T, float, T> lerp;
		readonly Func<T, T, T> fixEnd;
		readonly T endValue;
		readonly float duration;
		T start, end;

		internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration,
			Func<T, T, float, T> lerp, Func<T, T, T> fixEnd = null)
		{
			this.target = target; this.getter = getter; this.setter = setter; this.endValue = endValue;
			this.duration = Math.Max(0f, duration); this.lerp = lerp; this.fixEnd = fixEnd;
		}

		internal override float Duration { get { return duration; } }
		internal override bool TargetLost { get { return target is UnityEngine.Object o && o == null; } }

		internal override void Startup()
		{
			start = getter();
			end = fixEnd != null ? fixEnd(start, endValue) : endValue;
		}

		internal override void Render(float from, float to)
		{
			float t = duration > 0f ? to / duration : 1f;
			float e = EaseCurve.Evaluate(ease, t);
			if (loopType == LoopType.Incremental) e += completedLoops;
			setter(lerp(start, end, e));
		}
	}
}
