// Replacement for HOTween: the callback type (Holoville.HOTween.Core) and the ease curves
// (Holoville.HOTween.Core.Easing).
namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween.Core.Easing
{
	/// <summary>
	/// Maps the played fraction p (0 to 1) through the ease curve.
	/// </summary>
	internal static class Ease
	{
		private const float Overshoot = 1.70158f;

		internal static float Apply(EaseType ease, float p)
		{
			switch (ease) {
			case EaseType.EaseInQuad:
				return p * p;
			case EaseType.EaseInOutQuad:
				return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
			case EaseType.EaseInBack:
				return p * p * ((Overshoot + 1) * p - Overshoot);
			case EaseType.EaseOutBack:
				p -= 1;
				return p * p * ((Overshoot + 1) * p + Overshoot) + 1;
			case EaseType.EaseOutBounce:
				if (p < 1 / 2.75f) return 7.5625f * p * p;
				if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f;
				return 7.5625f * p * p + 0.984375f;
			default:
				return p;
			}
		}
	}
}
