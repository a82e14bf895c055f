/*
 * Tab page for raising an equipment item's step. NextFrame builds the item list once from
 * ArmamentManager and selects the first entry. SelectItem and RefreshSelectItem then show the
 * selected item, the next step's name, level and materials, and the stock of the matching step
 * stone. OnMoveStep checks the animation, the max step and the materials, then sends command 1901.
 * On success the item is re-initialized from the reply, the views are refreshed and the upgrade
 * animation plays, and tab switching is blocked until it ends. A toggle chooses whether a step
 * stone or the config's upgrade items pay for the step.
 */
using System.Collections.Generic;
using UnityEngine;

// 强化界面设置
public class ArmamentStepController : TabItemController
{
	private const string GUI_PATH = "GUI/Armament/ArmamentStepPanel";

	/// <summary>
	/// Number of material slots in knapsackItemObjs; SetNextStepKnapsackItems fills at most this
	/// many.
	/// </summary>
	private const int MAX_KNAPSACK_SIZE = 3;

	private const string NAME_FORMAT = "{0} ";

	private const string ADD_VALUE_FORMAT = "+{0}";

	private const string ICON_FRAME_SPRITE = "frame_2";

	private const string ICON_SPRITE_NAME = "IconSprite";

	private const string ITEM_ICON_SPRITE_NAME = "ItemIconSprite";

	/// <summary>
	/// Floor for the reinforce level shown in the next-step preview.
	/// </summary>
	private const int MIN_REINFORCE_LEVEL = 1;

	public Transform iconTrans;

	public Transform nameTrans;

	public Transform stepTrans;

	public Transform levelTrans;

	public WidgetsSequence widgetsSequence;
	
	public Transform stepTipLabelTrans;

	public GameObject nextStepInfoObj;

	public Transform nextStepLabelTrans;

	public Transform nextNameTrans;

	public Transform nextStepTrans;

	public Transform nextLevelTrans;

	public WidgetsSequence nextWidgetsSequence;

	public Transform stepKnapsackLabelTrans;

	public ArmamentIconController[] knapsackItemObjs;

	public GameObject knapsackObj;

	public Transform knapsackLabelTrans;

	public Transform knapsackIconTrans;

	public Transform knapsackNumTrans;

	public GameObject knapsackSelectObj;

	public Transform stepButtonTrans;

	public UIGrid uiGrid;

	public ArmamentAnim armamentAnim;

	protected List<ArmamentListItemController> items_;

	private ArmamentListItemController currentItem_;

	/// <summary>
	/// True when a step stone pays for the step instead of the listed materials. It is reset to
	/// false each time the tab activates.
	/// </summary>
	private bool isUsingKnapsack;

	public ArmamentStepController()
	{
		knapsackItemObjs = new ArmamentIconController[MAX_KNAPSACK_SIZE] ;
		items_ = new List<ArmamentListItemController>();
	}

	// 初始化
	public static ArmamentStepController Create()
	{
		// Loads the panel prefab from Resources and runs Init on its controller, so the labels are
		// localized before the caller parents it.
		GameObject target = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		ArmamentStepController component = (ArmamentStepController)target.GetComponent(typeof(ArmamentStepController));
		component.Init();
		
		return component;
	}

	// 初始化
	public virtual void Init ()
	{
		// 下一阶
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_next_step"), nextStepLabelTrans);
		// 最高阶提示
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_armament_step_max_step_notify"), stepTipLabelTrans);
		// 消耗材料
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_armament_step_consume_knapsack_notify"), stepKnapsackLabelTrans);
		// 背包材料
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_armament_step_knapsack_notify"), knapsackLabelTrans);
		// 升级按钮
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_step_up"), stepButtonTrans);
	}

	// 选中
	public override void ActiveTab()
	{
		NGUITools.SetActive(gameObject, true);
		base.ActiveTab();
		// The stone toggle is cleared on every activation, before the views refresh.
		isUsingKnapsack = false;
		RefreshKnapsack();
		RefreshSelectItem();
	}

	// 判断是否允许切换
	public override bool IsPermiteSwitch()
	{
		// Switching away is refused while the upgrade animation is still running.
		return armamentAnim.IsFinishAnim();
	}

	// 下个更新帧
	public override void NextFrame()
	{
		base.NextFrame();
		// The first call creates the list entries; later calls only refresh them.
		RefreshItems();
	}

	// 未激活
	public override void InActiveTab()
	{
		base.InActiveTab();
		NGUITools.SetActive(gameObject, false);
		// Any upgrade animation in progress is stopped when the tab hides.
		armamentAnim.StopAnim();
	}

	// 选择背包物品
	public virtual void OnSelectKnapsack()
	{
		// Flips the payment mode and only updates the toggle's check mark; the material display
		// stays as it is.
		isUsingKnapsack = !isUsingKnapsack;
		RefreshKnapsack();
	}

	// 进阶
	public virtual void OnMoveStep()
	{
		// 没有选择
		if (currentItem_ == null)
		{
			return;
		}

		// 还在播放动画
		if (!armamentAnim.IsFinishAnim())
		{
			// A new request is ignored until the previous upgrade animation ends.
			return;
		}

		ArmamentItem item = currentItem_.GetItem();

		// 当前已经是最后一阶
		if (!item.HasNextStep())
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_armament_step_max_step_notify"));
			return;
		}

		// The stone type comes from the next step's quality (see
		// ArmamentUtility.GetKnapsackTypeForStep).
		KnapsackType knapsackType = ArmamentUtility.GetKnapsackTypeForStep(currentItem_.GetItem());

		// In stone mode the only check is KnapsackManager.HasItem on the stone type. Otherwise
		// each upgrade item's stock must reach its listed count; the first short item stops the
		// loop and is named in the tip.
		if (isUsingKnapsack)
		{
			// 背包是否有足够的材料
			if (!KnapsackManager.GetInstance().HasItem(knapsackType))
			{
				WeakTipController.Create(string.Format(
					LanguageManager.GetInstance().GetText("basic_no_enough_knapsack_item"), 
					KnapsackManager.GetInstance().GetItemName(knapsackType)));
				return;
			}
		}
		else
		{
			ArmamentConfig config = item.GetNextConfig();
			foreach (KnapsackItem upgradeItem in config.GetUpgradeItems())
			{
				if (KnapsackManager.GetInstance().GetItemNum(upgradeItem.GetItemType()) < upgradeItem.GetNum())
				{
					WeakTipController.Create(string.Format(
					LanguageManager.GetInstance().GetText("basic_no_enough_knapsack_item"), 
						upgradeItem.GetName()));
					return;
				}
			}
		}

		// 发送升级装备的消息
		SocketNetCommand command = new SocketNetCommand(1901, OnRequestMoveStepSuccess, OnRequestMoveStepFail);
		// The "card" field is sent only in stone mode; the item id is always sent.
		if (isUsingKnapsack)
		{
			command.AddField("card", 1);
		}
		command.AddField("id", item.GetID());
		SocketManager.GetInstance().Send(command);
	}

	// 升级成功
	private void OnRequestMoveStepSuccess(JsonValue jsonData)
	{
		// 处理返回的资源数据
		NetUtility.ProcessCurrency(jsonData, true);
		
		// Init parses the reply into the selected item, and only then are its row and the detail
		// panel redrawn.
		ArmamentItem item = currentItem_.GetItem();
		item.Init(jsonData);

		// 刷新物品
		item.Refresh();
		// 刷新列表
		currentItem_.Refresh();
		// 刷新选框的物品
		RefreshSelectItem();

		// 播放强化动画
		StartCoroutine(armamentAnim.PlayAnimation());
	}

	// 升级失败
	private void OnRequestMoveStepFail(JsonValue jsonData)
	{
	}
	
	//刷新选择背包
	private void RefreshKnapsack()
	{
		NGUITools.SetActive(knapsackSelectObj, isUsingKnapsack);
	}

	// 刷新物品列表
	private void RefreshItems()
	{
		// 还没创建物品项
		if (items_.Count == 0)
		{
			// An empty list means no entries exist yet. If the manager has no items, this branch
			// runs again on later calls.
			List<ArmamentItem> items = ArmamentManager.GetInstance().GetItems();
			foreach (ArmamentItem item in items)
			{
				ArmamentListItemController itemController = 
					ArmamentListItemController.Create(item, CallableAdapter.Create<ArmamentListItemController>(SelectItem), uiGrid.gameObject);
				items_.Add(itemController);
			}
			// Lays out the grid once all entries are added.
			uiGrid.Reposition();
			// 默认选中第一个
			if (items_.Count > 0)
			{
				SelectItem(items_[0]);
			}
		}
		else
		{
			foreach (ArmamentListItemController item in items_)
			{
				item.Refresh();
			}
		}
	}

	// 选择物品
	private void SelectItem(ArmamentListItemController item)
	{
		// 取消之前的选择
		if (currentItem_ != null)
		{
			// Only one entry is marked at a time, because the old one is cleared before the new
			// one is set. A null argument clears the selection and blanks the panel.
			currentItem_.SetSelect(false);
		}
		// 设置当前选择
		currentItem_ = item;
		if (currentItem_ != null)
		{
			currentItem_.SetSelect(true);
		}
		RefreshSelectItem();
	}

	// 刷新选择列表
	private void RefreshSelectItem()
	{
		// 没有选择
		if (currentItem_ == null)
		{
			// With no selection, every detail widget is hidden or emptied.
			NGUITools.SetActive(iconTrans.gameObject, false);
			NGUIUtility.SetLabelText(string.Empty, nameTrans);
			NGUITools.SetActive(stepTrans.gameObject, false);
			NGUIUtility.SetLabelText(string.Empty, levelTrans);

			// 设置下一阶的信息
			NGUITools.SetActive(nextStepInfoObj, false);
			NGUITools.SetActive(stepTipLabelTrans.gameObject, false);

			NGUITools.SetActive(knapsackObj, false);
		}
		else
		{
			ArmamentItem item = currentItem_.GetItem();

			NGUITools.SetActive(iconTrans.gameObject, true);
			NGUIUtility.SetSprite(item.GetIcon(), iconTrans);

			NGUIUtility.SetLabelText(string.Format(NAME_FORMAT, item.GetName()), nameTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().GetArmamentColor((int)item.GetQuality()), nameTrans);

			// Step 0 shows no step sprite; for step 3 the sprite named "3" is set.
			if (item.GetStep() > 0)
			{
				NGUIUtility.SetSprite(item.GetStep().ToString(), stepTrans, true);
				NGUITools.SetActive(stepTrans.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(stepTrans.gameObject, false);
			}

			// Shows the reinforce level, for example "+5".
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, item.GetLevel()), levelTrans);

			if (item.HasNextStep())
			{
				// 下一阶
				NGUITools.SetActive(nextStepInfoObj, true);
				NGUITools.SetActive(stepTipLabelTrans.gameObject, false);
				// The previewed level is the current level minus
				// GlobalConfigManager.ArmamentMoveStepReduceLevel, floored at 1. With level 5 and
				// a reduction of 3 it shows "+2"; with level 2 it shows "+1".
				ArmamentConfig config = item.GetNextConfig();
				SetNextStepKnapsackItems(config.GetUpgradeItems());
				NGUIUtility.SetLabelText(string.Format(NAME_FORMAT, config.GetLocalName()), nextNameTrans);
				NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().GetArmamentColor((int)config.GetQuality()), nextNameTrans);
				if (config.GetStep() > 0)
				{
					NGUIUtility.SetSprite(config.GetStep().ToString(), nextStepTrans, true);
					NGUITools.SetActive(nextStepTrans.gameObject, true);
				}
				else
				{
					NGUITools.SetActive(nextStepTrans.gameObject, false);
				}

				// 强化等级转移到阶级后，等级减一
				NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, 
					Mathf.Max(MIN_REINFORCE_LEVEL, item.GetLevel() - GlobalConfigManager.ArmamentMoveStepReduceLevel)), 
					nextLevelTrans);

				nextWidgetsSequence.Refresh();
			}
			else
			{
				NGUITools.SetActive(nextStepInfoObj, false);
				// At the last step, the next-step block is replaced by the max-step notice.
				NGUITools.SetActive(stepTipLabelTrans.gameObject, true);
			}

			NGUITools.SetActive(knapsackObj, true);
			// 刷新升级材料小包
			NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(ArmamentUtility.GetKnapsackTypeForStep(item)), knapsackIconTrans);
			// The count shown is for the same stone type that OnMoveStep checks in stone mode.
			NGUIUtility.SetLabelText(KnapsackManager.GetInstance().GetItemNum(ArmamentUtility.GetKnapsackTypeForStep(item)).ToString(), knapsackNumTrans);

			widgetsSequence.Refresh();
		}
	}

	// 设置强化材料
	private void SetNextStepKnapsackItems(List<KnapsackItem> upgradeItems)
	{
		// Fills the fixed slots in order and clears the rest. With two upgrade items, slot 2 gets
		// null; items beyond the third are never shown.
		for (int i = 0; i < MAX_KNAPSACK_SIZE; ++i)
		{
			if (i > upgradeItems.Count - 1)
			{
				knapsackItemObjs[i].SetItem(null);
			}
			else
			{
				knapsackItemObjs[i].SetItem(upgradeItems[i]);
			}
		}
	}
}
