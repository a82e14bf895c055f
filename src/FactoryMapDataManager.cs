/*
 * Serializable FactoryItemPair subclasses for sailor and cabin model pairs; the cabin pair also
 * stores a model name.
 */
using UnityEngine;

// 船员Item对,用来指定AreaMap工厂的船员模型对应
[System.Serializable]
public class SailorModelPair : FactoryItemPair
{
	public SailorModelPair()
		: base()
	{
	}
}

// 船舱Item对,用来指定AreaMap工厂的船舱模型对应
[System.Serializable]
public class CabinModelPair : FactoryItemPair
{
	public string modelName;

	public CabinModelPair()
		: base()
	{
	}
}
