/*
 * One row in the build list. Init first decides how the row is paid for: a Money row with a
 * positive rebuild cost becomes a CabinChangeCard row if the knapsack holds such a card. That type
 * then picks the icon and button text: coin cost, money cost or "free of charge", or "x1" for a
 * card. After that, Init sets the name, description and sprite from the config id and shows up to
 * two bonuses. The getters give CabinBuildListController the config, the final payment type and
 * the rebuild cost.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinBuildListItemController : ListItemController {

	[NonSerialized]
	private const string GUI_PATH = "GUI/Cabin/CabinBuildListItem";
	[NonSerialized]
	private const string LABEL_FORMAT = "{0}:";
	[NonSerialized]
	private const string LABEL_NAME = "Label";
	[NonSerialized]
	private const string VALUE_NAME = "Value";
	[NonSerialized]
	private const int MAX_ATTR_SIZE = 2;
	
	public Transform buildIconTrans; // 建築圖示
	public Transform buildButtonTrans; // 建築費用
	public Transform iconTrans;
	public Transform nameTrans;
	public Transform descTrans;

	public GameObject[] bonusValues_; // 加成數值 [0] cabin, [1] prop

	private KnapsackType type_;
	private CabinValueConfig config_;
	
	public CabinBuildListItemController() {
		// One slot per shown bonus; slot 0 and slot 1 are filled in order.
		bonusValues_ = new GameObject[ MAX_ATTR_SIZE ];
	}

	public static CabinBuildListItemController Create (KnapsackType type, CabinValueConfig config, Boo.Lang.ICallable callback, GameObject parent){
		GameObject child = (GameObject)Instantiate(Resources.Load( GUI_PATH ));
		NGUIUtility.SetParent (child, parent);
		child.transform.localPosition = new Vector3 (child.transform.localPosition.x, child.transform.localPosition.y, -1);

		CabinBuildListItemController controller = (CabinBuildListItemController)child.GetComponent(typeof(CabinBuildListItemController));
		controller.Init (type, config, callback);

		return controller;
	}
	
	public virtual void Init(KnapsackType type, CabinValueConfig config, Boo.Lang.ICallable callback) {
		type_ = type;
		config_ = config;
		callback_ = callback;

		// 判斷使用卡片建築還是直接花費建築
		if (type_ == KnapsackType.Money && config_.rebuildCostMoney_ > 0 && KnapsackManager.GetInstance().HasItem(KnapsackType.CabinChangeCard) ) {
			// The card takes precedence over paying money, so GetItemType reports CabinChangeCard
			// afterwards.
			type_ = KnapsackType.CabinChangeCard;
		}

		// 如果有卡片則代表需要金幣修改功能
		switch (type_) {
		case KnapsackType.Coin:
			NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.Coin), buildIconTrans);
			NGUIUtility.SetLabelText(config_.costCoin_.ToString(), buildButtonTrans);
			break;
		case KnapsackType.Money:

			if( config_.rebuildCostMoney_ > 0 ){
				NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.Money), buildIconTrans);
				NGUIUtility.SetLabelText(config_.rebuildCostMoney_.ToString(), buildButtonTrans);
			} else {
				NGUITools.SetActive(buildIconTrans.gameObject, false);
				NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_free_of_charge"), buildButtonTrans);
				// With the icon hidden, the label moves to x = -20.
				buildButtonTrans.localPosition = new Vector3(-20, buildButtonTrans.localPosition.y, buildButtonTrans.localPosition.z);
			}

			break;
		case KnapsackType.CabinChangeCard:
			NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.CabinChangeCard), buildIconTrans);
			NGUIUtility.SetLabelText("x1", buildButtonTrans);
			break;
		}

		// 圖片：動態設置尺寸
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText( GlobalConfig.GetCabinLocalId(config_.id_.ToString()) ), nameTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("cabin_add_prop_desc"), descTrans);

		NGUIUtility.SetSprite( config_.id_.ToString(), iconTrans, true );

		int index = 0;
		BattlePropInfo bonus;
		foreach (object value in config_.GetBonus()) {
			bonus = (BattlePropInfo)value;

			// Stops after two bonuses; both slots are already filled, so skipping the step below
			// leaves nothing visible that should be hidden.
			if( index > 1 )
				return;

			ShowBonus(bonus, bonusValues_[index++]);
		}

		// With one bonus, slot 1 is hidden; with no bonuses, neither slot is touched and both keep
		// their current state.
		if( index == 1 ) {
			NGUITools.SetActive(bonusValues_[index], false);
		}
	}

	private void ShowBonus(BattlePropInfo bonus, GameObject bonusValueObj) {
		var labelTrans = bonusValueObj.transform.FindChild(LABEL_NAME);
		var valueTrans = bonusValueObj.transform.FindChild(VALUE_NAME);
		
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, bonus.GetPropTypeText()), labelTrans);
		NGUIUtility.SetLabelText(bonus.GetValue().ToString(), valueTrans);

		NGUITools.SetActive(bonusValueObj, true);
	}
	
	public virtual CabinValueConfig GetConfig() {
		return config_;
	}

	public virtual KnapsackType GetItemType ()
	{
		return type_;
	}

	public virtual int RebuildCostMoney()
	{
		return config_.rebuildCostMoney_;
	}
}
