/*
 * Plays one randomly chosen animation clip at start by drawing an index and walking the
 * animation's states to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RandomAnimation : MonoBehaviour
{
	public virtual void Start()
	{
		int animationClipCount = base.animation.GetClipCount();
		// Integer Range excludes its upper bound, so three clips give 0, 1 or 2.
		int randomIndex = UnityEngine.Random.Range(0, animationClipCount);
		int currentIndex = 0;
		string clipName = null;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(base.animation);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			AnimationState animationState = (AnimationState)((current is AnimationState) ? current : RuntimeServices.Coerce(current, typeof(AnimationState)));
			// Post-increment compares before counting up, so index 2 matches the third state.
			if (currentIndex++ == randomIndex)
			{
				clipName = animationState.name;
				UnityRuntimeServices.Update(enumerator, animationState);
			}
		}
		base.animation.Play(clipName);
	}
}
