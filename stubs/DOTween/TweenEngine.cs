// Stands in for DOTween's internal tween manager: the engine stand-in drives the running tweens from its frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal static class TweenEngine
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static T Add<T>(T tween) where T : Tween
		{
			tweens.Add(tween);
			return tween;
		}

		internal static void Remove(Tween tween) { tweens.Remove(tween); }

		// Once a frame, after the scripts' coroutines and Invoke timers: scaled or, with SetUpdate(true), unscaled time.
		internal static void Update(float deltaTime, float unscaledDeltaTime) { Run(UpdateType.Normal, deltaTime, unscaledDeltaTime); }

		// Once a fixed step, for tweens set to UpdateType.Fixed.
		internal static void FixedUpdate(float fixedDeltaTime) { Run(UpdateType.Fixed, fixedDeltaTime, fixedDeltaTime); }

		// A program reset: every tween is dropped without callbacks.
		internal static void Clear()
		{
			foreach (Tween t in tweens) { t.active = false; t.playing = false; t.KillNested(); }
			tweens.Clear();
		}

		// Tweens made while this runs (in callbacks) start on the next call.
		static void Run(UpdateType type, float scaled, float unscaled)
		{
			if (tweens.Count == 0) return;
			foreach (Tween t in tweens.ToArray()) {
				if (!t.active || !t.playing || t.parent != null || t.updateType != type) continue;
				if (t.TargetLost) { t.DoKill(false); continue; }
				try { t.Advance(t.isIndependentUpdate ? unscaled : scaled); }
				catch (Exception e) {
					t.DoKill(false);
					Debug.LogWarning("DOTween: a tween's target could not be set, the tween was killed: " + e);
				}
			}
			tweens.RemoveAll(t => !t.active || t.parent != null);
		}
	}
}
