/*
 * Pairs a battle property type name with a base value and a separate additional value. It also
 * builds a localized label for ToString; for example, value 5 gives the localized name followed by
 * " + 5".
 */
using System;

[Serializable]
public class BattlePropInfo
{
	private string type_;
	private int value_;
	private int additionalValue_;
	private string text_;
	
	public virtual bool Init(string type, int val)
	{
		type_ = type;
		value_ = val;
		additionalValue_ = 0;
		// The label is built once here, so later AddValue calls do not change what ToString
		// returns.
		text_ = LanguageManager.GetInstance().GetText(GlobalConfig.GetBattlePropLocalName(type_)) + " + " + value_;
		
		return true;
	}
	
	public override string ToString()
	{
		return text_;
	}
	
	/// <summary>
	/// Returns value_ only when addType matches this property's type, otherwise 0.
	/// </summary>
	public virtual int GetValue(string addType)
	{
		return type_.Equals(addType)? value_ : 0;
	}
	
	public virtual void AddValue(int addProp)
	{
		value_ += addProp;
	}
	
	public virtual void AddAdditionalValue(int addProp)
	{
		additionalValue_ += addProp;
	}
	
	public virtual int GetAdditionalValue ()
	{
		return additionalValue_;
	}
	
	public virtual int GetTypeIndex()
	{
		return GlobalConfig.GetBattlePropsIndex(type_);
	}
	
	public virtual int GetValue ()
	{
		return value_;
	}
	
	public virtual string GetPropType()
	{
		return type_;
	}
	
	public virtual string GetPropTypeText()
	{
		return LanguageManager.GetInstance().GetText(GlobalConfig.GetBattlePropLocalName(type_));
	}
}
