/*
 * Shows the crystal synthesis tab. It lists the player's crystals, shows the selected crystal
 * beside its next level, and sends a synthesis request to the server. Selecting an entry goes
 * through OnSelectItem into RefreshUI. OnSynthetic checks the rules on the client before sending.
 * The server's success or fail callback refreshes the panel and the list, and a success also plays
 * the animation. Opening the tab clears the selection, and the list is built on the following
 * frame.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class CrystalSyntheticController : TabItemController
{
	/// <summary>
	/// Wraps a typed Action so it can be passed where a Boo ICallable is expected. Only the first
	/// argument is cast to T and forwarded; the return value is always null.
	/// </summary>
	private class Callback<T> : Boo.Lang.ICallable
	{
		private Action<T> action_;
		
		public Callback (Action<T> action)
		{
			action_ = action;
		}
		
		public object Call (object[] args)
		{
			action_((T)args[0]);
			return null;
		}
	}

	// 界面路径
	[NonSerialized]
	static private string GUI_PATH = "GUI/Crystal/CrystalSyntheticPanel";
	
	/// <summary>
	/// The first placeholder is the property type text and the second is its value, so a value of
	/// 20 reads as "&lt;text&gt; +20".
	/// </summary>
	[NonSerialized]
	static private string PROP_FORMAT = "{0} +{1}";
	
	
	public UIGrid uiGrid;
	public Transform switchLabelTrans;
	public Transform destListLabelTrans;
	public Transform tipConsumeCoinLabelTrans;
	public Transform iconTrans;
	public Transform nameTrans;
	public Transform numTrans;
	public Transform originCrystalTrans;
	public Transform destIconTrans;
	public Transform destNameTrans;
	public Transform destNumTrans;
	public Transform destCrystalTrans;
	public CrystalSyntheticAnim syntheticAnim;
	
	
	private List<CrystalSyntheticListItemController> items_;
	private CrystalSyntheticListItemController currentItem_;
	
	public CrystalSyntheticController ()
	{
		items_ = new List<CrystalSyntheticListItemController>();
	}
	
	static public CrystalSyntheticController Create ()
	{
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		CrystalSyntheticController comp = (CrystalSyntheticController)obj.GetComponent(typeof(CrystalSyntheticController));
		comp.Init();
		return comp;
	}
	
	public virtual void Init ()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_synthetic"), switchLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_current_crystal"), destListLabelTrans);
	}
	
	private void RefreshUI ()
	{
		// When nothing is selected, both the source and destination areas are blanked and their
		// icons are hidden.
		if (null == currentItem_)
		{
			NGUIUtility.SetLabelText(string.Empty, tipConsumeCoinLabelTrans);
			
			NGUITools.SetActive(iconTrans.gameObject, false);
			NGUIUtility.SetLabelText(string.Empty, nameTrans);
			NGUIUtility.SetLabelText(string.Empty, numTrans);
			NGUIUtility.SetLabelText(string.Empty, originCrystalTrans);
			
			NGUITools.SetActive(destIconTrans.gameObject, false);
			NGUIUtility.SetLabelText(string.Empty, destNameTrans);
			NGUIUtility.SetLabelText(string.Empty, destNumTrans);
			NGUIUtility.SetLabelText(string.Empty, destCrystalTrans);
		}
		else
		{
			CrystalItem item = currentItem_.GetItem();
			// The coin cost depends on the current crystal's level. The crystal count consumed is
			// one global value.
			NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_crystal_synthetic_consume_notify"), GlobalConfigManager.GetCrystalSyntheticCostCoin(item.GetLevel()), GlobalConfigManager.CrystalSyntheticConsumeCrystal), tipConsumeCoinLabelTrans);
			
			NGUITools.SetActive(iconTrans.gameObject, true);
			NGUIUtility.SetSprite(item.GetIcon(), iconTrans, true);
			NGUIUtility.SetLabelText(item.GetName(), nameTrans);
			NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_num_notify"), item.GetNum()), numTrans);
			NGUIUtility.SetLabelText(string.Format(PROP_FORMAT, item.GetBattleProp().GetPropTypeText(), item.GetBattleProp().GetValue()), originCrystalTrans);
			
			// At the top level the destination side shows the max-level notice in its count label
			// instead of a crystal.
			if (item.HasNextLevel())
			{
				CrystalConfig config = item.GetNextConfig();
				
				NGUITools.SetActive(destIconTrans.gameObject, true);
				NGUIUtility.SetSprite(config.GetIcon(), destIconTrans, true);
				NGUIUtility.SetLabelText(config.GetName(), destNameTrans);
				// The destination count comes from the knapsack for the next level's type, not
				// from a list entry, so it is shown even if the player holds none of that type.
				NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_num_notify"), KnapsackManager.GetInstance().GetItemNum(config.GetKnapsackType())), destNumTrans);
				NGUIUtility.SetLabelText(string.Format(PROP_FORMAT, config.GetBattleProp().GetPropTypeText(), config.GetBattleProp().GetValue()), destCrystalTrans);
			}
			else
			{
				NGUITools.SetActive(destIconTrans.gameObject, false);
				NGUIUtility.SetLabelText(string.Empty, destNameTrans);
				NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_crystal_synthetic_max_limit_notify"), destNumTrans);
				NGUIUtility.SetLabelText(string.Empty, destCrystalTrans);
			}
		}
	}
	
	/// <summary>
	/// Passing null deselects. The old entry loses its highlight before the new one gains it, so at
	/// most one entry is highlighted.
	/// </summary>
	public virtual void OnSelectItem (CrystalSyntheticListItemController item)
	{
		if (null != currentItem_)
		{
			currentItem_.SetSelect(false);
		}
		
		currentItem_ = item;
		
		if (null != currentItem_)
		{
			currentItem_.SetSelect(true);
		}
		
		RefreshUI();
	}
	
	/// <summary>
	/// The checks run in order: max level, then enough crystals, then enough coin. Only the first
	/// failing check shows a tip, and the request is sent only when all of them pass.
	/// </summary>
	public virtual void OnSynthetic ()
	{
		if (null == currentItem_) return;
		
		CrystalItem item = currentItem_.GetItem();
		if (!item.HasNextLevel())
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_crystal_synthetic_max_limit_notify"));
		}
		else
		{
			if (item.GetNum() < GlobalConfigManager.CrystalSyntheticConsumeCrystal)
			{
				WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("basic_no_enough_knapsack_item"), item.GetName()));
			}
			else
			{
				if (!PlayerInfo.GetInstance().IsCoinEnough(GlobalConfigManager.GetCrystalSyntheticCostCoin(item.GetLevel())))
				{
					WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
				}
				else
				{
					SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_CABIN_SYNTHETIC_CRYSTAL, new Callback<JsonValue>(OnSyntheticSuccess), new Callback<JsonValue>(OnSyntheticFail));
					command.AddField("crystal", item.GetID());
					SocketManager.GetInstance().Send(command);
				}
			}
		}
	}
	
	/// <summary>
	/// The currency is processed before the refreshes so that the counts and cost labels show the
	/// amounts after synthesis.
	/// </summary>
	private void OnSyntheticSuccess (JsonValue jsonData)
	{
		NetUtility.ProcessCurrency(jsonData, true);
		RefreshUI();
		RefreshItems();
		syntheticAnim.PlayAnimation();
	}
	
	private void OnSyntheticFail (JsonValue jsonData)
	{
		// If the selected crystal has run out, the selection is cleared so that RefreshUI does not
		// show an empty entry.
		if (currentItem_.GetItem().GetNum() <= 0)
		{
			OnSelectItem(null);
		}
		else
		{
			RefreshUI();
		}
		
		RefreshItems();
	}
	
	public override void ActiveTab ()
	{
		NGUITools.SetActive(gameObject, true);
		base.ActiveTab();
		// Each time the tab is opened it starts with nothing selected.
		OnSelectItem(null);
	}
	
	public override void NextFrame ()
	{
		base.NextFrame();
		RefreshItems();
	}
	
	public override void InActiveTab ()
	{
		base.InActiveTab();
		NGUITools.SetActive(gameObject, false);
	}
	
	private void RefreshItems ()
	{
		// Entries are created only on the first call, one for each crystal type in the knapsack at
		// that moment. Later calls just refresh those entries, so their counts update and empty
		// ones hide.
		if (0 == items_.Count)
		{
			List<KnapsackItem> crystals = KnapsackManager.GetInstance().GetItemsByGroup(KnapsackGroupType.Crystal);
			foreach(KnapsackItem i in crystals)
			{
				items_.Add(CrystalSyntheticListItemController.Create(CrystalManager.GetInstance().Get((int)i.GetItemType()), new Callback<CrystalSyntheticListItemController>(OnSelectItem), uiGrid.gameObject));
			}
		}
		else
		{
			foreach(CrystalSyntheticListItemController item in items_)
			{
				item.Refresh();
			}
		}
		// Repositioning runs on every call, because entries may have been hidden or shown.
		uiGrid.Reposition();
	}
}
