/*
 * Holds one serializable currency amount: which currency it is, a starting number and an amount to
 * add, all set by the single constructor.
 */
using UnityEngine;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
[System.Serializable]
public class CurrencyPack 
{
	public  MoneyType currencyType_;

	public  int startNum_;

	public  int addNum_;
	
	public  CurrencyPack(MoneyType currencyType,int startNum,int addNum)
	{
		this.currencyType_ = currencyType;
		this.startNum_ = startNum;
		this.addNum_ = addNum;
	}
}
