/*
 * Creates one row under a knapsack table showing an item's icon, name and count.
 */
using System;

using UnityEngine;

[Serializable]
public class KnapsackListItemController : ListItemController
{
	const string GUI_PATH = "GUI/Global/KnapsackListItem";
	const string NUM_FORMAT = "x{0}";

	public Transform iconTrans;
	public Transform numLabelTrans;
	public Transform nameLabelTrans;

	private KnapsackItem item_;

	public KnapsackListItemController ()
	{
		
	}

	public static KnapsackListItemController Create(KnapsackItem item, GameObject parent)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(go, parent);
		// z is forced to -1, while x and y keep the instance's local values after parenting.
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -1);

		KnapsackListItemController com = (KnapsackListItemController)go.GetComponent(typeof(KnapsackListItemController));
		com.Init(item);
		return com;
	}

	public virtual void Init(KnapsackItem item)
	{
		item_ = item;

		NGUIUtility.SetSprite(item_.GetIcon(), iconTrans, true);
		// Coin counts pass through CurrencyUtility.CutDownNum before formatting. Other items show
		// the raw count, so 3 becomes "x3".
		if(item_.IsCoin()) NGUIUtility.SetLabelText(String.Format(NUM_FORMAT, CurrencyUtility.CutDownNum(item_.GetNum())), numLabelTrans);
		else NGUIUtility.SetLabelText(String.Format(NUM_FORMAT, item_.GetNum()), numLabelTrans);
		NGUIUtility.SetLabelText(item_.GetName(), nameLabelTrans);
	}
}
