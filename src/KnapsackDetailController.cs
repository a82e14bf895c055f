/*
 * Lists knapsack items in a table: either every item of one group held by KnapsackManager, or the
 * contents of a reward. Both Create overloads instantiate the same prefab and differ only in which
 * Init runs. Each Init adds row views under the table and repositions the table at the end. Rows
 * are created directly under the table and are not kept in any list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class KnapsackDetailController : UIComponent
{
	const string GUI_PATH = "GUI/Global/KnapsackDetailPanel";

	public Transform emptyLabelTrans;
	public UITable uiTable;

	public KnapsackDetailController ()
	{
		
	}

	public static KnapsackDetailController Create(RewardInfo reward)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		KnapsackDetailController com = (KnapsackDetailController)go.GetComponent(typeof(KnapsackDetailController));
		com.InitWithReward(reward);
		return com;
	}

	public static KnapsackDetailController Create(KnapsackGroupType type)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		KnapsackDetailController com = (KnapsackDetailController)go.GetComponent(typeof(KnapsackDetailController));
		com.Init(type);
		return com;
	}

	public virtual void Init(KnapsackGroupType type)
	{
		List<KnapsackItem> items = KnapsackManager.GetInstance().GetItemsByGroup(type);
		foreach(KnapsackItem item in items)
		{
			AddItem(item);
		}

		// The empty label is shown only when the group has no items; otherwise it is hidden.
		if(items.Count <= 0)
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_knapsack_no_group_item_notify"), emptyLabelTrans);
			NGUITools.SetActive(emptyLabelTrans.gameObject, true);
		}
		else NGUITools.SetActive(emptyLabelTrans.gameObject, false);

		// Repositioning after every row exists lets the table lay them all out in one pass.
		uiTable.Reposition();
	}

	public virtual void InitWithReward(RewardInfo reward)
	{
		// The reward path never shows the empty label, even when no row is added.
		NGUITools.SetActive(emptyLabelTrans.gameObject, false);

		// Each currency, physical power included, becomes a row only when above zero, and extra
		// items follow in reward order. For example, a reward of 100 coins and no money, repute or
		// power gives a single coin row.
		if(reward.GetCoin() > 0) AddItem(KnapsackItem.Create(KnapsackType.Coin, reward.GetCoin()));
		if(reward.GetMoney() > 0) AddItem(KnapsackItem.Create(KnapsackType.Money, reward.GetMoney()));
		if(reward.GetRepute() > 0) AddItem(KnapsackItem.Create(KnapsackType.Repute, reward.GetRepute()));
		if(reward.GetPhysicalPower() > 0) AddItem(KnapsackItem.Create(KnapsackType.PhysicalPower, reward.GetPhysicalPower()));

		if(reward.HasExtraItems())
		{
			foreach(KnapsackItem k in reward.GetItems())
			{
				AddItem(k);
			}
		}

		uiTable.Reposition();
	}

	private void AddItem(KnapsackItem k)
	{
		KnapsackListItemController.Create(k, uiTable.gameObject);
	}
			
	public virtual void OnClose(GameObject target)
	{
		End();
	}
}
