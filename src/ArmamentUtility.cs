/*
 * Static helpers for equipment. One builds a string key from id, step and level; the others choose
 * the inventory item an item's level or step upgrade consumes.
 */
using UnityEngine;

// 强化工具
public class ArmamentUtility
{
	private const string KEY_FORMAT = "{0}_{1}_{2}";

	public ArmamentUtility()
	{
	}

	// 生成一种标志，对于一个装备，这个标志是唯一的，等级为0
	public static string GetKey(int id, int step)
	{
		return GetKey(id, step, 0);
	}
	// 生成一种标志，对于一个装备，这个标志是唯一的
	public static string GetKey(int id, int step, int level)
	{
		// For id 12, step 3 and level 0, the key is "12_3_0".
		return string.Format(KEY_FORMAT, id, step, level);
	}

	// 获取强化等级对应的背包物品类型
	public static KnapsackType GetKnapsackTypeForLevel(ArmamentItem item)
	{
		// Levels above the primary max use the medium pill, and levels above the medium max use
		// the advanced pill. A level equal to a threshold stays in the lower tier.
		return item.GetLevel() > GlobalConfigManager.ArmamentPrimaryReinforceMaxLevel ? 
			item.GetLevel() > GlobalConfigManager.ArmamentMediumReinforceMaxLevel ?
								KnapsackType.AdvancedReinforcePill : 
								KnapsackType.MediumReinforcePill : 
								KnapsackType.PrimaryReinforcePill;
	}

	// 获取强化阶级对应的背包物品类型
	public static KnapsackType GetKnapsackTypeForStep(ArmamentItem item)
	{
		KnapsackType result = KnapsackType.None;
		// The default enum value is replaced by one of the branches below.
		ArmamentQuality quality = new  ArmamentQuality();

		// 使用下一阶的品质强化
		if (item.HasNextStep())
		{
			ArmamentConfig config = item.GetNextConfig();
			quality = config.GetQuality();
		}
		else
		{
			// 当前阶品质强化
			quality = item.GetQuality();
		}

		// Qualities without a case here leave the result as None.
		switch (quality)
		{
			case ArmamentQuality.White:
				result = KnapsackType.StepStone1;
				break;
			case ArmamentQuality.Green:
				result = KnapsackType.StepStone2;
				break;
			case ArmamentQuality.Blue:
				result = KnapsackType.StepStone3;
				break;
			case ArmamentQuality.Purple:
				result = KnapsackType.StepStone4;
				break;
			case ArmamentQuality.Gold:
				result = KnapsackType.StepStone5;
				break;
		}

		return result;
	}
}
