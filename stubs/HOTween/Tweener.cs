// Replacement for HOTween: tweens (Tweener) and sequences of them (Sequence).
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	/// <summary>
	/// What tweens and sequences share: running, killing and the end callback.
	/// </summary>
	public abstract class TweenBase
	{
		internal bool killed_;
		internal bool inSequence_;
		internal TweenDelegate.TweenCallback onComplete_;

		/// <summary>
		/// Runs it (tweens run from their creation already) unless it has ended, was killed or is part of a sequence.
		/// </summary>
		public void Play()
		{
			if (!killed_ && !inSequence_) HOTween.Add(this);
		}

		/// <summary>
		/// Ends it where it is, without its callback.
		/// </summary>
		public void Kill()
		{
			killed_ = true;
			HOTween.Remove(this);
		}

		/// <summary>
		/// Advances it by deltaTime; true when it has ended.
		/// </summary>
		internal abstract bool Step(float deltaTime);

		internal abstract bool Targets(object target);
	}

	public class Tweener : TweenBase
	{
		private readonly object target_;
		private readonly float duration_;
		private readonly TweenParms parms_;
		private List<PropTween> props_;
		private float elapsed_;

		internal Tweener(object target, float duration, TweenParms parms, bool isFrom)
		{
			target_ = target;
			duration_ = duration;
			parms_ = parms;
			onComplete_ = parms.onComplete_;
			if (isFrom) props_ = PropTween.Create(target, parms.props_, true);
		}

		internal override bool Step(float deltaTime)
		{
			// A destroyed engine object ends its tween quietly.
			if (target_ is UnityEngine.Object obj && obj == null) return true;
			elapsed_ += deltaTime;
			float time = elapsed_ - parms_.delay_;
			if (time < 0) return false;
			if (props_ == null) props_ = PropTween.Create(target_, parms_.props_, false);
			int loops = parms_.loops_;
			bool done = duration_ <= 0 || (loops >= 0 && time >= duration_ * System.Math.Max(loops, 1));
			int cycle;
			float p;
			if (done) {
				cycle = System.Math.Max(loops, 1) - 1;
				p = 1;
			} else {
				cycle = (int)(time / duration_);
				p = (time - cycle * duration_) / duration_;
			}
			if (parms_.loopType_ == LoopType.Yoyo && cycle % 2 == 1) p = 1 - p;
			float eased = Ease.Apply(parms_.ease_, p);
			foreach (PropTween prop in props_) prop.Apply(target_, eased);
			if (done && onComplete_ != null) onComplete_();
			return done;
		}

		internal override bool Targets(object target)
		{
			return Equals(target_, target);
		}
	}

	/// <summary>
	/// Tweens, sequences and pauses played one after another. Unlike a tween, it starts only on Play.
	/// </summary>
	public class Sequence : TweenBase
	{
		private readonly List<object> items_ = new List<object>();
		private int index_;
		private float waited_;

		public Sequence() : this(null)
		{
		}

		public Sequence(SequenceParms parms)
		{
			if (parms != null) onComplete_ = parms.onComplete_;
		}

		/// <summary>
		/// Adds a tween or sequence at the end; from now on it runs only as part of this one.
		/// </summary>
		public void Append(TweenBase tween)
		{
			HOTween.Remove(tween);
			tween.inSequence_ = true;
			items_.Add(tween);
		}

		/// <summary>
		/// Adds a pause of duration seconds at the end.
		/// </summary>
		public void AppendInterval(float duration)
		{
			items_.Add(duration);
		}

		internal override bool Step(float deltaTime)
		{
			for (; index_ < items_.Count; ++index_, deltaTime = 0) {
				TweenBase tween = items_[index_] as TweenBase;
				if (tween != null) {
					if (!tween.killed_ && !tween.Step(deltaTime)) return false;
					continue;
				}
				waited_ += deltaTime;
				if (waited_ < (float)items_[index_]) return false;
				waited_ = 0;
			}
			if (onComplete_ != null) onComplete_();
			return true;
		}

		internal override bool Targets(object target)
		{
			foreach (object item in items_)
				if (item is TweenBase tween && tween.Targets(target)) return true;
			return false;
		}
	}
}
