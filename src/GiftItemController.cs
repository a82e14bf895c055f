/*
 * Creates one reward entry inside a gift panel's grid and labels it from a KnapsackItem.
 */
using System;

using UnityEngine;

[Serializable]
public class GiftItemController : ListItemController
{
	const string GUI_PATH = "GUI/Gift/GiftItem";

	const string VALUE_FORMAT = "+ {0}";
	const string DETAIL_VALUE_FORMAT = "+ {0} x{1}";

	public Transform iconTrans;
	public Transform valueTrans;

	private KnapsackItem item_;

	public GiftItemController ()
	{
		
	}
	
	public static GiftItemController Create(KnapsackItem item, GameObject parent)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(go, parent);
		// z is forced to -1, while x and y keep the instance's local values after parenting.
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -1);

		GiftItemController com = (GiftItemController)go.GetComponent(typeof(GiftItemController));
		com.Init(item);
		return com;
	}

	public virtual void Init(KnapsackItem item)
	{
		item_ = item;

		// Basic currencies show only the amount, for example "+ 50". Other items show their name
		// and count, for example "+ {name} x3".
		if(item_.IsBasicCurrency()) NGUIUtility.SetLabelText(String.Format(VALUE_FORMAT, item_.GetNum()), valueTrans);
		else NGUIUtility.SetLabelText(String.Format(DETAIL_VALUE_FORMAT, item_.GetName(), item_.GetNum()), valueTrans);

		NGUIUtility.SetSprite(item.GetIcon(), iconTrans, true);
	}
}
