// Stands in for DOTween's Sequence: tweens and callbacks placed on one timeline; the nested tweens are driven by it alone.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			internal float at, fed;
			internal Tween tween;
			internal TweenCallback callback;
			internal bool done;
		}

		readonly List<Item> items = new List<Item>();
		float duration;

		internal Sequence() { ease = Ease.Linear; }

		internal override float Duration { get { return duration; } }
		internal override void Startup() { }

		// Items stay in time order; items at the same time keep the order they were added in.
		internal void Add(float at, Tween tween, TweenCallback callback)
		{
			at = Math.Max(0f, at);
			if (tween != null) {
				tween.parent = this;
				TweenEngine.Remove(tween);
				duration = Math.Max(duration, at + tween.FullDuration);
			} else {
				duration = Math.Max(duration, at);
			}
			int i = items.Count;
			while (i > 0 && items[i - 1].at > at) i--;
			items.Insert(i, new Item { at = at, tween = tween, callback = callback });
		}

		/// <summary>
		/// The loop type is never read here, so every loop of a sequence plays forward from its
		/// start; in DOTween a Yoyo sequence plays backwards on alternate loops.
		/// </summary>
		internal override void Render(float from, float to)
		{
			float pos = duration > 0f && !float.IsInfinity(duration) ? EaseCurve.Evaluate(ease, to / duration) * duration : to;
			for (int i = 0; i < items.Count && active; i++) {
				Item item = items[i];
				if (item.done || pos < item.at - Epsilon) continue;
				if (item.callback != null) {
					item.done = true;
					Fire(item.callback);
					continue;
				}
				Tween t = item.tween;
				if (!t.active || t.TargetLost) { t.active = false; item.done = true; continue; }
				float local = Math.Clamp(pos - item.at, 0f, t.FullDuration);
				if (local > item.fed || !t.started) {
					t.Advance(local - item.fed);
					item.fed = local;
				}
				if (local >= t.FullDuration - Epsilon) item.done = true;
			}
		}

		internal override void RestartLoop()
		{
			foreach (Item item in items) {
				item.done = false;
				item.fed = 0f;
				if (item.tween != null) {
					item.tween.position = 0f;
					item.tween.completedLoops = 0;
					item.tween.delayLeft = item.tween.delay;
					item.tween.playing = true;
				}
			}
		}

		internal override void KillNested()
		{
			foreach (Item item in items) {
				if (item.tween != null) item.tween.DoKill(false);
			}
		}
	}
}
