/*
 * Holds one configured option row read from a JSON object: its order id, label, value text and
 * URL.
 */
using UnityEngine;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class VelneViaOptionItem : System.IComparable<VelneViaOptionItem> 
{
	private  int orderId_;

	private  string label_;

	private  string value_;

	private  string url_;
	
	public  VelneViaOptionItem()
	{
	}
	
	public virtual  void  Init(JsonValue jsonData)
	{
		orderId_=jsonData.Get("orderId").GetInt();
		label_=jsonData.Get("label").GetString();
		value_=jsonData.Get("value").GetString();
		url_=jsonData.Get("url").GetString();
	}
	
	public virtual  int GetOrderId()
	{
		return orderId_;
	}
	
	public virtual  string GetLabel()
	{
		return label_;
	}
	
	public virtual  string GetValue()
	{
		return value_;
	}
	
	public virtual  string GetURL()
	{
		return url_;
	}
	
	public virtual  int CompareTo(VelneViaOptionItem other)
	{
		// Returns other minus this, so larger order ids sort first: this 2 against other 5 gives
		// 3, which places this after other.
		return other.GetOrderId()-GetOrderId();
	}
}
