// Replacement for HOTween (Holoville.HOTween): tweens that move named fields and properties of an object
// (float, int, Vector3, Color, Quaternion) over the engine's frames, and sequences of them. A hidden object kept
// across levels advances every tween by Time.deltaTime each frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInQuad, EaseInOutQuad, EaseInBack, EaseOutBack, EaseOutBounce }

	public enum LoopType { Restart, Yoyo }

	/// <summary>
	/// Creates, runs and ends the tweens.
	/// </summary>
	public static class HOTween
	{
		private static readonly List<TweenBase> tweens_ = new List<TweenBase>();
		private static GameObject driver_;

		/// <summary>
		/// Sets up the object that runs the tweens (done on first use too).
		/// </summary>
		public static void Init(bool permanentInstance)
		{
			EnsureDriver();
		}

		/// <summary>
		/// Tweens the properties named in parms from their values when it starts to the given ones; it starts
		/// at once.
		/// </summary>
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tweener = new Tweener(target, duration, parms, false);
			Add(tweener);
			return tweener;
		}

		/// <summary>
		/// Sets the properties named in parms to the given values now and tweens them back to their present
		/// ones; it starts at once.
		/// </summary>
		public static Tweener From(object target, float duration, TweenParms parms)
		{
			Tweener tweener = new Tweener(target, duration, parms, true);
			Add(tweener);
			return tweener;
		}

		/// <summary>
		/// Ends every tween of target, and every sequence holding one, without their callbacks.
		/// </summary>
		public static void Kill(object target)
		{
			foreach (TweenBase tween in tweens_.ToArray())
				if (tween.Targets(target)) tween.Kill();
		}

		public static void Kill()
		{
			foreach (TweenBase tween in tweens_.ToArray()) tween.Kill();
		}

		internal static void Add(TweenBase tween)
		{
			EnsureDriver();
			if (!tweens_.Contains(tween)) tweens_.Add(tween);
		}

		internal static void Remove(TweenBase tween)
		{
			tweens_.Remove(tween);
		}

		internal static void Update(float deltaTime)
		{
			foreach (TweenBase tween in tweens_.ToArray()) {
				if (!tween.killed_ && !tween.Step(deltaTime)) continue;
				tween.killed_ = true;
				tweens_.Remove(tween);
			}
		}

		/// <summary>
		/// When the runner object is gone (never made, or destroyed with every object), the tweens it ran are
		/// dropped and a new one is made.
		/// </summary>
		private static void EnsureDriver()
		{
			if (driver_ != null) return;
			tweens_.Clear();
			driver_ = new GameObject("HOTween");
			driver_.AddComponent<HOTweenDriver>();
			Object.DontDestroyOnLoad(driver_);
		}
	}

	internal class HOTweenDriver : MonoBehaviour
	{
		public virtual void Update()
		{
			HOTween.Update(Time.deltaTime);
		}
	}
}
