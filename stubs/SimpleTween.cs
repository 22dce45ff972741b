// Working replacement for SimpleTween: a tween moves a float or a Vector3 to its target over its duration, after
// its delay, in game or real time, then calls back. The tweener lives in the current scene and runs with its frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleTween {
	public delegate void Callback();

	public static class Easing {
		public static float EaseIn(float t) => t * t;
	}

	public class Tween {
		private readonly float duration;
		private readonly Action<float> apply;
		private float delay, elapsed;
		private bool realTime;
		private Func<float, float> ease = t => t;
		private Callback completed;

		internal Tween(float duration, Action<float> apply) {
			this.duration = duration;
			this.apply = apply;
		}

		public Tween Delay(float seconds) { delay = seconds; return this; }
		public Tween UseRealTime(bool value) { realTime = value; return this; }
		public Tween Ease(Func<float, float> easing) { ease = easing; return this; }
		public Tween OnCompleted(Callback callback) { completed = callback; return this; }

		// true once the tween has ended
		internal bool Advance() {
			elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
			if (elapsed < delay) return false;
			float progress = Math.Min(1f, (elapsed - delay) / duration);
			apply(ease(progress));
			if (progress < 1f) return false;
			completed?.Invoke();
			return true;
		}
	}

	public class SimpleTweener : MonoBehaviour {
		private static SimpleTweener current;
		private readonly List<Tween> tweens = new List<Tween>();

		public static Tween AddTween<T>(Func<T> getter, Action<T> setter, T target, float duration) {
			current ??= new GameObject("SimpleTweener").AddComponent<SimpleTweener>();
			object from = null;
			Tween tween = new Tween(duration, progress => setter((T)Lerp(from ??= getter(), target, progress)));
			current.tweens.Add(tween);
			return tween;
		}

		private static object Lerp(object from, object to, float progress) {
			if (from is float start) return start + ((float)to - start) * progress;
			Vector3 a = (Vector3)from, b = (Vector3)to;
			return new Vector3(a.x + (b.x - a.x) * progress, a.y + (b.y - a.y) * progress, a.z + (b.z - a.z) * progress);
		}

		private void OnDisable() { current = null; }

		private void Update() {
			foreach (Tween tween in tweens.ToArray()) {
				if (tween.Advance()) tweens.Remove(tween);
			}
		}
	}
}
