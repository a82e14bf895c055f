/*
 * Holds the colors the UI uses for sailor quality, work types, cabins, buttons, battle rewards,
 * illustrated-book progress, nobility ranks, list selection and armament. It exposes the single
 * scene instance through a static accessor. The constructor fills defaults, and Unity then
 * replaces them with any values serialized on the component. The id-based getters read arrays that
 * the constructor leaves unset, so those arrays must be filled in the inspector.
 */
using UnityEngine;

public class ColorsFactory : MonoBehaviour {
	
	[TooltipGlobal("水手星级名字颜色")]
	public Color[] sailorQualityColors;
	[TooltipGlobal("水手军事舱工作名字")]
	public Color militaryWorkColor;
	[TooltipGlobal("水手商业舱工作名字")]
	public Color businessWorkColor;
	[TooltipGlobal("军事舱名字颜色")]
	public Color militaryColor;
	[TooltipGlobal("商业舱名字颜色")]
	public Color businessColor;
	[TooltipGlobal("水手舱名字颜色")]
	public Color livingColor;
	[TooltipGlobal("名字颜色")]
	public Color invalideColor;
	[TooltipGlobal("水手无工作文字颜色")]
	public Color noWorkColor;
	[TooltipGlobal("理想工作文字颜色")]
	public Color dreamWorkColor;
	[TooltipGlobal("五星水手全理想工作文字颜色")]
	public Color allDreamWorkColor;
	[TooltipGlobal("解雇水手按钮文字颜色")]
	public Color fireSailorColor;
	[TooltipGlobal("开除水手按键文字颜色")]
	public Color expelSailorColor;
	[TooltipGlobal("雇佣水手按钮文字颜色")]
	public Color employSailorColor;
	[TooltipGlobal("战斗结算界面金币文字颜色")]
	public Color warPrizeColorCoin;
	[TooltipGlobal("战斗结算界面经验文字颜色")]
	public Color warPrizeColorExp;
	[TooltipGlobal("战斗结算界面声望文字颜色")]
	public Color warPrizeColorRepute;
	[TooltipGlobal("水手图鉴界面已达到目标数字颜色")]
	public Color sailorIllustratedColorPassed;
	[TooltipGlobal("水手图鉴界面已达到目标最后一个数字颜色")]
	public Color sailorIllustratedColorLastPassed;
	[TooltipGlobal("每种爵位显示的颜色")]
	public Color[] nobilityColors;
	[TooltipGlobal("列表选中显示的颜色")]
	public Color listSelectedColor;
	[TooltipGlobal("每种装备显示的颜色")]
	public Color[] armamentColors;

    /// <summary>
    /// Set by Awake; null until an instance has awoken.
    /// </summary>
    private static ColorsFactory instance_ = null;

	public ColorsFactory()
	{
		// Six default entries starting with white at index 0; no getter guards this array, so
		// callers must keep indexes within its length.
		sailorQualityColors = new Color[]{/*white*/Color.white,new Color(206.0f/255, 197.0f/255, 184.0f/255),
			/*绿*/new Color(142.0f/255, 197.0f/255, 98.0f/255),/*蓝*/new Color(78.0f/255, 171.0f/255, 197.0f/255),
			/*紫*/new Color(171.0f/255, 112.0f/255, 199.0f/255),/*金*/new Color(233.0f/255, 142.0f/255, 58.0f/255)};
		militaryWorkColor = new Color(57.0f/255, 97.0f/255, 130.0f/255);
		businessWorkColor = new Color(70/255.0f, 101/255.0f, 46/255.0f);
		militaryColor = new Color(70/255.0f, 101/255.0f, 46/255.0f);
		businessColor = new Color(70/255.0f, 101/255.0f, 46/255.0f);
		livingColor = new Color(70/255.0f, 101/255.0f, 46/255.0f);
		invalideColor = Color.grey;
		noWorkColor = new Color(156.0f/255, 59.0f/255, 59.0f/255);
		dreamWorkColor = new Color(129.0f/255, 79.0f/255, 33.0f/255);
		fireSailorColor = new Color(112.0f/255, 174.0f/255, 180.0f/255);
		expelSailorColor = new Color(204.0f/255, 101.0f/255, 83.0f/255);
		employSailorColor = new Color(255/255.0f, 255/255.0f, 255/255.0f);
		warPrizeColorCoin = new Color(255/255.0f, 255/255.0f, 255/255.0f);		//战斗获得金币
		warPrizeColorExp = new Color(255/255.0f, 255/255.0f, 255/255.0f);        //战斗获得经验
		warPrizeColorRepute = new Color(255/255.0f, 255/255.0f, 255/255.0f);     //战斗获得声望
		sailorIllustratedColorPassed = new Color(63.0f/255, 184.0f/255, 80.0f/255);     //图鉴界面
		sailorIllustratedColorLastPassed = new Color(255.0f/255, 170.0f/255, 48.0f/255);     //图鉴界面
		
		listSelectedColor = new Color(106.0f/255, 228.0f/255, 228.0f/255);
	}

	public virtual void Awake()
	{
		// A second instance only logs an error, and the newer one still replaces instance_.
		if (instance_)
		{
			Debug.LogError("Constructor twice!!!");
		}
		instance_ = this;
	}

	public static ColorsFactory GetInstance()
	{
		return instance_;
	}
	
	/// <summary>
	/// Ids are 1-based: id 3 returns nobilityColors[2]. An id of 0, a negative id or an id past the
	/// length falls back to the first entry, so the array needs at least one element.
	/// </summary>
	public virtual Color GetNobilityColor(int id)
	{
		if(id >= 1 && id <= nobilityColors.Length)
		{
			return nobilityColors[id-1];
		}	
		return nobilityColors[0];
	}
	
	/// <summary>
	/// Only the exact value 99 selects allDreamWorkColor; every other value gets dreamWorkColor.
	/// </summary>
	public virtual Color GetDreamWorkColor(int val)
	{
		if(val == 99)
		{
			return allDreamWorkColor;
		}
		return dreamWorkColor;
	}

	/// <summary>
	/// Uses the same 1-based lookup and first-entry fallback as GetNobilityColor.
	/// </summary>
	public virtual Color GetArmamentColor(int id)
	{
		if(id >= 1 && id <= armamentColors.Length)
		{
			return armamentColors[id-1];
		}	
		return armamentColors[0];
	}
}
