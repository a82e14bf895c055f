/*
 * Window holding two tab pages, level and step, keyed by their tab button objects. NextFrame
 * creates the level page at once and the step page from a coroutine after a yield; NextSecFrame
 * then activates the level tab. OnTab switches only when the current page allows it. Paging and
 * resume calls are passed to the active page, and End deactivates every page before closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 强化标签控制器
public class ArmamentTabController : UIRootComponent
{
	private const string GUI_PATH = "GUI/Armament/ArmamentTabPanel";

	public Transform closeTrans;

	public GameObject levelObj;

	public GameObject stepObj;


	private Dictionary<GameObject, TabItemController> tabs_;
	private TabItemController currentTab_;

	public ArmamentTabController()
	{
		tabs_ = new Dictionary<GameObject, TabItemController>();
	}


	//初始化
	public static ArmamentTabController Create()
	{
		GameObject target = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		ArmamentTabController component = (ArmamentTabController)target.GetComponent(typeof(ArmamentTabController));
		component.Init();
		return component;
	}

	public virtual void Init()
	{
		// 升级
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_armament_level_title"), levelObj.transform.FindChild("Label"));
		// 升阶
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_armament_step_title"), stepObj.transform.FindChild("Label"));
		// 关闭
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
	}

	public override void NextFrame()
	{
		AddTab(levelObj, ArmamentLevelController.Create());
		StartCoroutine(LoadStep());
	}

	public virtual IEnumerator LoadStep()
	{
		// Yielding an int only waits one frame; the value 5 does not lengthen the delay.
		yield return 5;
		AddTab(stepObj, ArmamentStepController.Create());
	}

	public override void NextSecFrame()
	{
		// If levelObj is not in tabs_ yet, ActiveTab leaves the pages unchanged.
		ActiveTab(levelObj);
	}

	// 标签切换
	public virtual void OnTab(GameObject target)
	{
		// The page being left decides; if it refuses, the current tab stays.
		if (currentTab_.IsPermiteSwitch())
		{
			ActiveTab(target);
		}
	}

	// 关闭
	public virtual void OnClose(GameObject target)
	{
		End();
	}

	public override void End()
	{
		foreach (TabItemController tabItem in tabs_.Values)
		{
			tabItem.Unactive();
		}
		base.End();
	}

	// 背包
	public virtual void OnKnapsack()
	{
		KnapsackDetailController.Create(KnapsackGroupType.Armament);
	}

	// 重新回到当前标签
	public override void OnResume()
	{
		base.OnResume();
		currentTab_.OnResume();
	}

    	// 上一页
	public override void OnPrePage()
	{
		currentTab_.OnPrePage();
	}

	// 下一页
	public override void OnNextPage()
	{
		currentTab_.OnNextPage();
	}

	// 激活标签
	private void ActiveTab(GameObject tabObj)
	{
		// TryGetValue writes currentTab_ even on a miss, setting it to null when the object is not
		// a known tab.
		if (tabs_.TryGetValue(tabObj, out currentTab_))
		{
			foreach (KeyValuePair<GameObject, TabItemController> kp in tabs_)
			{
				// Every other page is hidden and its button drawn unselected before the chosen
				// page activates.
				if (kp.Key != tabObj)
				{
					kp.Value.InActiveTab();
					SelectTab(kp.Key, false);
				}
			}

			currentTab_.ActiveTab();
			SelectTab(tabObj, true);
		}
	}

	// 添加标签
	private void AddTab(GameObject tabObj, TabItemController tabItem)
	{
		// Dictionary.Add throws if the same tab object is added twice.
		tabs_.Add(tabObj, tabItem);
		NGUIUtility.SetParent(tabItem.gameObject, gameObject);
		// 显示标签页要到选择框的后面
		tabItem.transform.localPosition = new Vector3(tabItem.transform.localPosition.x, tabItem.transform.localPosition.y, -1);
		// New pages start hidden until ActiveTab shows them.
		tabItem.InActiveTab();
	}

	// 选择标签
	private void SelectTab(GameObject tabObj, bool isSelect)
	{
		UISprite sprite = tabObj.GetComponentInChildren<UISprite>();
		if (sprite != null)
		{
			// Sprite names for the pressed and normal tab button states.
			sprite.spriteName = isSelect ? "tab_enge_pressed" : "tab_enge_normal";
		}
	}
}
