// Replacement for HOTween: the settings of a tween (TweenParms) and of a sequence (SequenceParms).
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<PropSpec> props_ = new List<PropSpec>();
		internal EaseType ease_ = EaseType.Linear;
		internal int loops_ = 1;
		internal LoopType loopType_ = LoopType.Restart;
		internal float delay_;
		internal TweenDelegate.TweenCallback onComplete_;

		/// <summary>
		/// A field or property of the target to tween to endValue.
		/// </summary>
		public TweenParms Prop(string propName, object endValue)
		{
			return Prop(propName, endValue, false);
		}

		/// <summary>
		/// As Prop; when isRelative, endValue is added to the value at the start. A rotation may be given as
		/// Euler angles (a Vector3), which turns through every degree between.
		/// </summary>
		public TweenParms Prop(string propName, object endValue, bool isRelative)
		{
			props_.Add(new PropSpec(propName, endValue, isRelative));
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease_ = easeType;
			return this;
		}

		/// <summary>
		/// Plays loops times (-1: forever); Yoyo plays every second time backwards.
		/// </summary>
		public TweenParms Loops(int loops, LoopType loopType)
		{
			loops_ = loops;
			loopType_ = loopType;
			return this;
		}

		public TweenParms Delay(float delay)
		{
			delay_ = delay;
			return this;
		}

		/// <summary>
		/// Called when the tween ends (not when it is killed).
		/// </summary>
		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete_ = function;
			return this;
		}
	}

	public class SequenceParms
	{
		internal TweenDelegate.TweenCallback onComplete_;

		/// <summary>
		/// Called when the sequence ends (not when it is killed).
		/// </summary>
		public SequenceParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete_ = function;
			return this;
		}
	}
}
