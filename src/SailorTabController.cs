/*
 * Hosts the sailor window: a living-cabin panel with upgrade, build timer and capacity, plus four
 * tabs (list, train, upgrade, skill) stored in tabs_ and keyed by their tab-button GameObject. The
 * tabs are created over several frames: the list tab in NextFrame, then train, upgrade and skill
 * through chained coroutines. NextSecFrame opens the list tab, and ActiveTab makes one tab active
 * while deactivating the rest and swapping the tab sprites. Resume and page events go to
 * currentTab_, and the handlers named after a tab forward a message by name to that tab.
 */
#pragma warning disable 109, 1591

[System.Serializable]
public class SailorTabController : CabinController
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorTabPanel";
	
	public UnityEngine.Transform closeTrans;
	
	public UnityEngine.Transform expandRateTxt;
	
	public UISlider capacityProgress;
	
	public UnityEngine.GameObject capacityObj;
	
	public UnityEngine.Transform capacityTxt;
	
	public UnityEngine.Transform expandIntroTxt;
	
	public UnityEngine.GameObject listObj;
	
	public UnityEngine.GameObject trainObj;
	
	public UnityEngine.GameObject upgradeObj;
	
	public UnityEngine.GameObject skillObj;
	
	/// <summary>
	/// Each tab is added once by AddTab; adding a button object a second time would throw, because
	/// Dictionary.Add rejects duplicate keys.
	/// </summary>
	private System.Collections.Generic.Dictionary<UnityEngine.GameObject, TabItemController> tabs_;
	
	/// <summary>
	/// Stays null until the first successful ActiveTab; OnResume, OnPrePage and OnNextPage call it
	/// without checking.
	/// </summary>
	private TabItemController currentTab_;
	
	public SailorTabController() : base()
	{
		tabs_ = new System.Collections.Generic.Dictionary<UnityEngine.GameObject, TabItemController>();
	}
	
	public static SailorTabController Create()
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)((UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(GUI_PATH))) as UnityEngine.GameObject);
		SailorTabController script = (SailorTabController)gameObject.GetComponent(typeof(SailorTabController));
		script.Init();
		return script;
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_list_title"), listObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_train_title"), trainObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_upgrade_title"), upgradeObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_skill_title"), skillObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_extend"), upgradeBtnLabelTrans_);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_speedup_btn"), speedupBtnLabel_);
		// cabinInfo_ is inherited and is set to the living cabin before RefreshCabinState reads
		// it.
		cabinInfo_ = CabinManager.GetInstance().GetLivingCabin();
		ResetShineAnchor();
		RefreshCabinState();
		RefreshCapacity();
	}
	
	public override void NextFrame()
	{
		AddTab(listObj, SailorListController.Create(this));
		StartCoroutine(this.LoadStep());
	}
	
	public virtual System.Collections.IEnumerator LoadStep()
	{
		// Unity treats a yielded int as a one-frame wait, so each later tab is created on its own
		// frame.
		yield return 5;
		AddTab(trainObj, SailorTrainController.Create());
		StartCoroutine(LoadSecStep());
	}
	
	public virtual System.Collections.IEnumerator LoadSecStep()
	{
		yield return 5;
		AddTab(upgradeObj, SailorUpgradeController.Create());
		StartCoroutine(LoadThirdStep());
	}
	
	public virtual System.Collections.IEnumerator LoadThirdStep()
	{
		yield return 5;
		AddTab(skillObj, SailorSkillResetController.Create());
	}
	
	public override void NextSecFrame()
	{
		ActiveTab(listObj);
	}
	
	protected override void RefreshCabinState()
	{
		// A cabin that is not working is shown in the building state: the speed-up button and
		// timer are visible, and isBuilding_ makes Update poll it.
		if ((!cabinInfo_.IsWorking()))
		{
			upgradeBtnTrans_.gameObject.SetActive(false);
			speedUpBtnTrans_.gameObject.SetActive(true);
			timeObj_.SetActive(true);
			capacityObj.SetActive(false);
			capacityTxt.gameObject.SetActive(true);
			HTUtility.EnableCollider(speedUpBtnTrans_);
			isBuilding_ = true;
		}
		else
		{
			upgradeBtnTrans_.gameObject.SetActive(true);
			speedUpBtnTrans_.gameObject.SetActive(false);
			timeObj_.SetActive(false);
			capacityObj.SetActive(true);
			capacityTxt.gameObject.SetActive(true);
			HTUtility.EnableCollider(upgradeBtnTrans_);
			isBuilding_ = false;
		}
		RefreshCapacity();
	}
	
	public virtual void Update()
	{
		if (isBuilding_)
		{
			// As soon as the build finishes, RefreshCabinState switches to the normal view and
			// clears isBuilding_, so this runs once per build.
			if (cabinInfo_.IsWorking())
			{
				RefreshCabinState();
			}
			else
			{
				UpdateTime();
			}
		}
	}
	
	public virtual void OnUpgrade()
	{
		// The level cap is the cabin group times BaseNumOfLivingCabin; for example, group 2 with
		// base 5 gives 10, so a level-10 cabin gets the limit tip.
		if (cabinInfo_.GetLevel() >= CabinManager.GetInstance().GetCabinGroup() * GlobalConfigManager.BaseNumOfLivingCabin)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_living_cabin_upgrade_level_limit"));
		}
		else
		{
			if ((isResponseLock_))
			{
				// While an upgrade response is pending, taps are ignored; OnNetUpgrade releases
				// the lock.
				return;
			}
			Upgrade();
		}
	}
	
	public override void Upgrade()
	{
		int permit = (int)CabinManager.GetInstance().PermitUpgrade(cabinInfo_);
		// A permit result of 2 shows the builder-full tip and 1 shows the player-level tip; any
		// other value goes on to the dialog.
		if ((permit == 2))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_full_of_builder"));
			return;
		}
		else if ((permit == 1))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_player_level"));
			return;
		}
		CabinValueConfig config = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo_.GetCabinNameId(), (cabinInfo_.GetLevel() + 1));
		// These are the levels left below the cap; for example, a cap of 10 at level 7 gives 3.
		int unlockNum = ((CabinManager.GetInstance().GetCabinGroup() * GlobalConfigManager.BaseNumOfLivingCabin) - cabinInfo_.GetLevel());
		string text = LanguageManager.GetInstance().GetText("dialog_upgradeCabin");
		LivingExpandController script = LivingExpandController.Create(config, unlockNum, new ActionCallable(this.ConfirmUpgrade));
		// The expand dialog is pushed onto the navigator only while the guide is running.
		if ((GuideManager.GetInstance().IsWorking()))
		{
			NavigatorManager.GetInstance().PushUI(script.gameObject);
		}
	}
	
	public override void OnNetUpgrade(JsonValue json)
	{
		isResponseLock_ = false;
		NetUtility.ProcessCurrency(json, true);
		CabinValueConfig cabinConfig = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo_.GetCabinNameId(), (cabinInfo_.GetLevel() + 1));
		int buildEndTime = json.Get("buildEndTime").GetInt();
		// After the living cabin is updated with the new build end time, RefreshCabinState
		// switches the panel into the building state.
		CabinManager.GetInstance().UpdateLivingCabin(buildEndTime);
		RefreshCabinState();
	}
	
	public virtual void RefreshCapacity()
	{
		CabinInfo info = CabinManager.GetInstance().GetLivingCabin();
		int capacity = CabinManager.GetInstance().GetLivingCapacity();
		System.Collections.Generic.List<SailorInfo> sailors = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		int limit = (CabinManager.GetInstance().GetCabinGroup() * GlobalConfigManager.BaseNumOfLivingCabin);
		string expandText = LanguageManager.GetInstance().GetText("cabin_living_expand_intro");
		NGUIUtility.SetLabelText(expandText, expandIntroTxt);
		// Example: capacity 6 with a limit of 10 shows "6/10" and sets the slider to 0.6.
		NGUIUtility.SetLabelText(((capacity + "/") + limit), expandRateTxt);
		capacityProgress.sliderValue = ((float)capacity / (float)limit);
		string capacityText = LanguageManager.GetInstance().GetText("cabin_living_capacity_intro");
		// Shows the sailor count over the capacity, for example 4 sailors in a capacity of 6 show
		// as 4/6 after the intro text.
		NGUIUtility.SetLabelText(((((capacityText + sailors.Count) + "/") + capacity)), capacityTxt);
	}
	
	public virtual void OnSailorTab()
	{
		OnTab(listObj);
	}
	
	public virtual void OnUpgradeTab()
	{
		OnTab(upgradeObj);
	}
	
	public virtual void OnUpgradeTabSelectFirst()
	{
		// Calls the named method on the tab's GameObject by name; the tab must already have been
		// added by the loading coroutines, or the dictionary lookup throws.
		tabs_[upgradeObj].SendMessage("OnSelectFirst");
	}
	
	public virtual void OnUpgradeTabUpgradeA()
	{
		tabs_[upgradeObj].SendMessage("OnUpgradeA");
	}
	
	public virtual void OnUpgradeTabUpgradeB()
	{
		tabs_[upgradeObj].SendMessage("OnUpgradeB");
	}
	
	public virtual void OnUpgradeTabUpgradeC()
	{
		tabs_[upgradeObj].SendMessage("OnUpgradeC");
	}
	
	public virtual void OnSkillTab()
	{
		OnTab(skillObj);
	}
	
	public virtual void OnSkillTabSelectFirst()
	{
		tabs_[skillObj].SendMessage("OnSelectFirst");
	}
	
	public virtual void OnSkillTabSkillReset()
	{
		tabs_[skillObj].SendMessage("OnSkillReset");
	}
	
	public virtual void OnSkillTabSkillSave()
	{
		tabs_[skillObj].SendMessage("OnSave");
	}
	
	public virtual void OnTab(UnityEngine.GameObject target)
	{
		ActiveTab(target);
	}
	
	public virtual void OnClose(UnityEngine.GameObject target)
	{
		End();
	}
	
	public override void End()
	{
		{
			System.Collections.IEnumerator enumerator = Boo.Lang.Runtime.RuntimeServices.GetEnumerator(tabs_.Values);
			while (Boo.Lang.Runtime.RuntimeServices.ToBool(enumerator.MoveNext()))
			{
				TabItemController tab = (TabItemController)((TabItemController)enumerator.Current);
				// Each tab is told to shut down before the window's own End runs.
				tab.Unactive();
			}
		}
		base.End();
	}
	
	public virtual void OnKnapsack()
	{
		KnapsackDetailController.Create(KnapsackGroupType.Card);
	}
	
	public override void OnResume()
	{
		base.OnResume();
		currentTab_.OnResume();
		RefreshCapacity();
	}
	
	public override void OnPrePage()
	{
		currentTab_.OnPrePage();
	}
	
	public override void OnNextPage()
	{
		currentTab_.OnNextPage();
	}
	
	private void ActiveTab(UnityEngine.GameObject tabObj)
	{
		TabItemController oldTab = currentTab_;
		// TryGetValue writes currentTab_ in both cases, so a button whose tab is not added yet
		// leaves currentTab_ null and nothing is activated.
		if (tabs_.TryGetValue(tabObj, out currentTab_))
		{
			if ((currentTab_ == oldTab))
			{
				// Choosing the tab that is already open does nothing, so it is not deactivated and
				// activated again.
				return;
			}
			{
				System.Collections.IEnumerator enumerator = Boo.Lang.Runtime.RuntimeServices.GetEnumerator(tabs_);
				while (Boo.Lang.Runtime.RuntimeServices.ToBool(enumerator.MoveNext()))
				{
					System.Collections.Generic.KeyValuePair<UnityEngine.GameObject, TabItemController> tab = (System.Collections.Generic.KeyValuePair<UnityEngine.GameObject, TabItemController>)((System.Collections.Generic.KeyValuePair<UnityEngine.GameObject, TabItemController>)enumerator.Current);
					if ((tab.Key != tabObj))
					{
						tab.Value.InActiveTab();
						SelectTab(tab.Key, false);
					}
				}
			}
			// The new tab is activated only after every other tab has been deactivated and its
			// button reset.
			currentTab_.ActiveTab();
			SelectTab(tabObj, true);
		}
	}
	
	private void AddTab(UnityEngine.GameObject tabObj, TabItemController tabItem)
	{
		tabs_.Add(tabObj, tabItem);
		// The tab is parented under this window, placed at local z -1, given this window's
		// anchors, and starts inactive until ActiveTab opens it.
		NGUIUtility.SetParent(tabItem.gameObject, gameObject);
		UnityEngine.Vector3 position = tabItem.transform.localPosition;
		position.z = -1;
		tabItem.transform.localPosition = position;
		tabItem.rightAnchor = rightAnchor;
		tabItem.leftAnchor = leftAnchor;
		tabItem.InActiveTab();
	}
	
	private void SelectTab(UnityEngine.GameObject tabObj, bool isSelect)
	{
		UISprite sprite = (UISprite)tabObj.GetComponentInChildren(typeof(UISprite));
		if ((sprite != (UISprite)null))
		{
			// The two middle buttons, upgrade and train, use the mid sprites; the outer buttons
			// use the small edge sprites.
			if (((tabObj == upgradeObj) || (tabObj == trainObj)))
			{
				sprite.spriteName = ((isSelect) ? "tab_selected_mid" : "tab_normal_mid");
			}
			else
			{
				sprite.spriteName = ((isSelect) ? "tab_selected_edge_small" : "tab_normal_edge_small");
			}
		}
	}
}
