/*
 * Looks up skill effect configs by skill id, with a separate array for fast playback. GetInstance
 * returns the last instance to run Awake.
 */
using UnityEngine;

public class SkillEffectFactory : MonoBehaviour
{
	[System.NonSerialized]
	private static SkillEffectFactory instance_;

	public void Awake()
	{
		if (instance_ != null)
		{
			Debug.Log("Constructor twice!!!" + gameObject.name);
		}
		instance_ = this;
	}

	public static SkillEffectFactory GetInstance()
	{
		return instance_;
	}

	public EffectConfig[] effects;
	public EffectConfig[] fastEffects;
	public EffectConfig GetSkillEffect(int skillId, bool isFast)
	{
		// An id at or past effects.Length gets a new default EffectConfig.
		if (skillId < effects.Length)
		{
			return isFast ? fastEffects[skillId] : effects[skillId];
		}
		return new EffectConfig();
	}

	public CannonEffectContent GetDefaultCannonEffect(bool isFast)
	{
		return isFast ? fastEffects[0].cannon_ : effects[0].cannon_;
	}

	public void DestroyIt()
	{
		DestroyImmediate(gameObject);
	}
}
