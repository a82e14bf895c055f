/*
 * Runs the bar screen, where the player views up to four sailors, recruits them and refreshes the
 * list. Init fills the labels, shows the refresh as free, asks the server for the bar sailors and
 * sets the advanced-refresh icon. Each server reply stores the sailors in SailorManager, reads
 * nextRefreshTime into refreshTime_ and rebuilds the panels. Update calls UpdateTime every frame,
 * which counts down while in Timing and switches to Avaliable once the refresh time is reached.
 * All requests go through the shared loadCommand_ field, which holds only the latest command.
 */
using System;
using UnityEngine;
using Boo;
using Boo.Lang.Runtime;
[System.Serializable]
	public class BarController : UIRootComponent
	{
		[System.NonSerialized]
		private const string GUI_PATH = "GUI/Sailor/BarPanel";
		
		[System.NonSerialized]
		private const string MONEY_NOTIFY_KEY = "Bar";
		
		[System.NonSerialized]
		private const string SAILOR_PANEL_NAME_PREFIX = "SailorPanel";
		
		public Transform titleLabelTrans;
		
		public Transform refreshButtonLabel;
		
		public Transform refreshButtonNotify;
		
		public Transform advancedRefreshLabelTrans;
		
		public Transform advancedIconTrans;
		
		public GameObject moneyObj;
		
		public Transform normalIconTrans;
		
		public Transform closeTrans;
		
		private SailorInfo[] sailorArray_;
		
		/// <summary>
		/// Selects which refresh-button layout UpdateState shows and whether UpdateTime counts
		/// down.
		/// </summary>
		private State state_;
		
		/// <summary>
		/// Server time at which a manual refresh is free again, compared against GameManager's
		/// current time. It is 0 until the first reply, which makes every "refreshTime_ - now &gt;
		/// 0" check false, so the refresh counts as free.
		/// </summary>
		private long refreshTime_;
		
		/// <summary>
		/// Panel of the sailor being recruited. Its GetIndex picks the slot that is cleared when
		/// the recruit succeeds.
		/// </summary>
		private BarSailorController currentItem_;
		
		private SocketNetCommand loadCommand_;
		
		[System.Serializable]
		public enum State
		{
			Timing,
			Avaliable,
		}
		
		public static new BarController Create()
		{
			GameObject go = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
			BarController controller = (BarController)((BarController)go.GetComponent(typeof(BarController)));
			controller.Init();
			return controller;
		}
		
		public virtual void Init()
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_bar_title"), titleLabelTrans);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_bar_advanced_refresh"), advancedRefreshLabelTrans);
			refreshTime_ = 0;
			// The button reads as free until the load reply sets the real state.
			UpdateState(State.Avaliable);
			LoadSailors();
			RefreshAdvancedIcon();
		}
		
		protected virtual void LoadSailors()
		{
			loadCommand_ = new SocketNetCommand(NetProtocol.ON_LOAD_BAR_SAILORS, new ActionCallable(LoadSailorsSuccess));
			// While the guide is running, the load request carries isGuide = 1.
			if(GuideManager.GetInstance().IsWorking())
			{
				loadCommand_.AddField("isGuide", 1);
			}
			SocketManager.GetInstance().Send(loadCommand_);
		}
		
		protected virtual void LoadSailorsSuccess(JsonValue jsonData)
		{
			SailorManager.GetInstance().SetBarSailors(jsonData.Get("sailors"));
			refreshTime_ = jsonData.Get("nextRefreshTime").GetLong();
			// A refresh time still in the future starts the countdown; otherwise the refresh is
			// free. OnManualRefreshSailorsSuccess uses the same rule.
			if(refreshTime_ - GameManager.GetInstance().GetCurrentTime() > 0)
			{
				UpdateState(State.Timing);
			}
			else
			{
				UpdateState(State.Avaliable);
			}
			ShowSailorList();
		}
		
		public virtual void Update()
		{
			UpdateTime();
		}
		
		protected virtual void UpdateTime()
		{
			if(state_ != State.Timing)
			{
				return;
			}
			// Both times are treated as seconds and the difference is cut to int. Example:
			// refreshTime_ 10000 and now 6275 give 3725, so the label shows "01:02:05". At 0 or
			// below the state switches to Avaliable, and later frames return early.
			int interval = ((int)(refreshTime_ - GameManager.GetInstance().GetCurrentTime()));
			if(interval <= 0)
			{
				UpdateState(State.Avaliable);
			}
			else
			{
				NGUIUtility.SetLabelText(TimeSpan.FromSeconds(interval).ToString(), refreshButtonLabel);
			}
		}
		
		public virtual void OnClose()
		{
			// Clears the living-cabin recruit flag that RequestRecruit reads, so later recruits
			// leave out sailorCabinId until something sets the flag again.
			SessionManager.GetInstance().SetLivingCabinRecruit(false);
			End();
		}
		
		public virtual void OnKnapsack()
		{
			KnapsackDetailController.Create(KnapsackGroupType.Card);
		}
		
		public virtual void OnRecruitFirst()
		{
			// Uses the slot-0 panel directly, which assumes a child named SailorPanel0 exists;
			// ShowSailorList and ClearSailorList both place one.
			GameObject firstSailorPanel = ((GameObject)transform.FindChild(SAILOR_PANEL_NAME_PREFIX + 0).gameObject);
			OnSelectSailor(((BarSailorController)firstSailorPanel.GetComponent(typeof(BarSailorController))));
		}
		
		public virtual void OnSelectSailor(BarSailorController item)
		{
			currentItem_ = item;
			OnConfirmRecruit();
		}
		
		public virtual void OnRefreshBtn()
		{
			// If a high-star sailor is in the bar, a confirmation naming the Star4 value is shown
			// first. Otherwise the refresh goes ahead at once.
			if(SailorManager.GetInstance().DoBarHasHightStarSailor())
			{
				UIConfirmController.CreateWithText(new ActionCallable(RefreshBar), null, string.Format(LanguageManager.GetInstance().GetText("dialog_bar_refresh_hight_sailor_notify"), ((int)StarType.Star4)));
			}
			else
			{
				RefreshBar();
			}
		}
		
		public virtual void RefreshBar()
		{
			// There are three cases. If the timer has expired, a free request is sent. If the
			// timer is running and a normal refresh card is held, the request spends the card. If
			// the timer is running and no card is held, a money confirmation opens and leads to
			// OnConfirmMoneyRefresh.
			if((refreshTime_ - GameManager.GetInstance().GetCurrentTime() > 0) && (!KnapsackManager.GetInstance().HasItem(KnapsackType.BarNormalRefreshCard)))
			{
				UIMoneyConfirmController.Create(MONEY_NOTIFY_KEY, new ActionCallable(OnConfirmMoneyRefresh), null, string.Format(LanguageManager.GetInstance().GetText("dialog_bar_manual_refresh_notify"), GlobalConfigManager.RefreshGameBarMoneyNum));
			}
			else
			{
				RequestManualRefreshSailors();
			}
		}
		
		public virtual void OnConfirmMoneyRefresh()
		{
			// The configured price is checked again at confirm time. If the money is short, a tip
			// is shown and nothing is sent.
			if(!PlayerInfo.GetInstance().IsMoneyEnough(GlobalConfigManager.RefreshGameBarMoneyNum))
			{
				WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
			}
			else
			{
				RequestManualRefreshSailors();
			}
		}
		
		public virtual void RequestManualRefreshSailors()
		{
			loadCommand_ = new SocketNetCommand(NetProtocol.ON_MANUAL_REFRESH_SAILOR, new ActionCallable(OnManualRefreshSailorsSuccess));
			// Uses the same condition as RefreshBar, so "card" is sent only when the refresh is
			// not free and a card is held. A free refresh never spends a card.
			if((refreshTime_ - GameManager.GetInstance().GetCurrentTime() > 0) && KnapsackManager.GetInstance().HasItem(KnapsackType.BarNormalRefreshCard))
			{
				loadCommand_.AddField("card", 1);
			}
			SocketManager.GetInstance().Send(loadCommand_);
		}
		
		protected virtual void OnManualRefreshSailorsSuccess(JsonValue jsonData)
		{
			NetUtility.ProcessCurrency(jsonData, true);
			SailorManager.GetInstance().SetBarSailors(jsonData.Get("sailors"));
			refreshTime_ = jsonData.Get("nextRefreshTime").GetLong();
			if(refreshTime_ - GameManager.GetInstance().GetCurrentTime() > 0)
			{
				UpdateState(State.Timing);
			}
			else
			{
				UpdateState(State.Avaliable);
			}
			ShowSailorList();
		}
		
		public virtual void OnAdvancedRefresh()
		{
			if(KnapsackManager.GetInstance().HasItem(KnapsackType.BarAdvancedRefreshCard))
			{
				// With a card, the confirmation text shows 1 card and the current card count.
				// Without one, it shows the money price from GetAdvancedRefreshMoney.
				UIConfirmController.CreateWithText(new ActionCallable(OnConfirmAdvancedRefresh), null, string.Format(LanguageManager.GetInstance().GetText("dialog_advanced_refresh_bar_using_card_notify"), 1, KnapsackManager.GetInstance().GetItemNum(KnapsackType.BarAdvancedRefreshCard)));
			}
			else
			{
				UIConfirmController.CreateWithText(new ActionCallable(OnConfirmAdvancedRefresh), null, string.Format(LanguageManager.GetInstance().GetText("dialog_advanced_refresh_bar_notify"), GlobalConfigManager.GetAdvancedRefreshMoney(PlayerInfo.GetInstance())));
			}
		}
		
		public virtual void OnConfirmAdvancedRefresh()
		{
			// The request goes ahead when a card is held or the money is enough. When a card is
			// held it is flagged with "card", even if the money would also cover the price.
			if(!KnapsackManager.GetInstance().HasItem(KnapsackType.BarAdvancedRefreshCard) && !PlayerInfo.GetInstance().IsMoneyEnough(GlobalConfigManager.GetAdvancedRefreshMoney(PlayerInfo.GetInstance())))
			{
				WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
			}
			else
			{
				loadCommand_ = new SocketNetCommand(NetProtocol.ON_ADVANCED_REFRESH_SAILOR, new ActionCallable(OnAdvancedRefreshSuccess), new ActionCallable(OnAdvancedRefreshFail));
				if(KnapsackManager.GetInstance().HasItem(KnapsackType.BarAdvancedRefreshCard))
				{
					loadCommand_.AddField("card", 1);
				}
				SocketManager.GetInstance().Send(loadCommand_);
			}
		}
		
		public virtual void OnAdvancedRefreshSuccess(JsonValue jsonData)
		{
			// The processed currency reply doubles as the reward list for the result panel. The
			// server's advanced refresh count is stored and the icon checked again before the
			// panel opens. The bar's own sailor list is not reloaded here.
			RewardInfo rewardInfo = NetUtility.ProcessCurrency(jsonData, true);
			PlayerInfo.GetInstance().SetAdvancedRefreshBarTimes(jsonData.Get("advanceRefreshBarCount").GetInt());
			RefreshAdvancedIcon();
			BarAdvancedResultController.Create(rewardInfo);
		}
		
		public virtual void OnAdvancedRefreshFail(JsonValue jsonData)
		{
			// On failure only the icon is checked again, so it matches the current card stock.
			RefreshAdvancedIcon();
		}
		
		public virtual void OnConfirmRecruit()
		{
			// The checks run in order: free cabin space on the current ship, then the chosen
			// sailor's coin cost. The request is sent only if both pass.
			if(!PlayerInfo.GetInstance().GetCurShip().CanEmploy())
			{
				WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_no_living_room"));
			}
			else if(!PlayerInfo.GetInstance().IsCoinEnough(currentItem_.GetSailor().GetCostCoin()))
			{
				WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
			}
			else
			{
				RequestRecruit();
			}
		}
		
		protected virtual void RequestRecruit()
		{
			loadCommand_ = new SocketNetCommand(NetProtocol.ON_RECRUIT_SAILOR, new ActionCallable(OnRecruitSuccess));
			loadCommand_.AddField("id", currentItem_.GetSailor().GetID());
			// The type field is always 0. "sailorCabinId" is added only while SessionManager's
			// living-cabin recruit flag is set.
			loadCommand_.AddField("type", 0);
			if(SessionManager.GetInstance().IsLivingCabinRecruit())
			{
				loadCommand_.AddField("sailorCabinId", 0);
			}
			SocketManager.GetInstance().Send(loadCommand_);
		}
		
		protected virtual void OnRecruitSuccess(JsonValue jsonData)
		{
			NetUtility.ProcessCurrency(jsonData, true);
			SailorInfo sailor = new SailorInfo();
			sailor.Init(jsonData.Get("sailor"));
			SailorManager.GetInstance().RecruitSailor(sailor);
			// Clears the recruited slot both in sailorArray_ and on screen, replacing it with an
			// empty panel at the same index. Other slots are left untouched.
			sailorArray_[currentItem_.GetIndex()] = null;
			ReplaceSailorPanel(currentItem_.GetIndex(), BarSailorController.Create(gameObject));
		}
		
		/// <summary>
		/// Timing hides the free notice, shows the price object and uses the card icon if a normal
		/// refresh card is held, otherwise the money icon; the button label is then filled by
		/// UpdateTime. Avaliable hides the price and shows the refresh and free texts.
		/// </summary>
		protected virtual void UpdateState(State state)
		{
			state_ = state;
			if(state_ == State.Timing)
			{
				NGUITools.SetActive(refreshButtonNotify.gameObject, false);
				NGUITools.SetActive(moneyObj, true);
				if(KnapsackManager.GetInstance().HasItem(KnapsackType.BarNormalRefreshCard))
				{
					NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.BarNormalRefreshCard), normalIconTrans);
				}
				else
				{
					NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.Money), normalIconTrans);
				}
			}
			else if(state_ == State.Avaliable)
			{
				NGUITools.SetActive(refreshButtonNotify.gameObject, true);
				NGUITools.SetActive(moneyObj, false);
				NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_bar_refresh"), refreshButtonLabel);
				NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_free"), refreshButtonNotify);
			}
		}
		
		/// <summary>
		/// Swaps the child named SailorPanel+i for sailorPanel, which takes over its local position
		/// and name. The old panel is detached before Destroy because Destroy only takes effect at
		/// the end of the frame; if it stayed parented, the next FindChild for the same name could
		/// return it. A missing child throws.
		/// </summary>
		protected virtual void ReplaceSailorPanel(int i, BarSailorController sailorPanel)
		{
			string name = SAILOR_PANEL_NAME_PREFIX + i;
			GameObject duplicate = ((GameObject)transform.FindChild(name).gameObject);
			Vector3 index = duplicate.transform.localPosition;
			duplicate.transform.parent = null;
			UnityEngine.Object.Destroy(duplicate);
			sailorPanel.transform.localPosition = index;
			sailorPanel.gameObject.name = name;
		}
		
		protected virtual void ShowSailorList()
		{
			int i;
			SailorInfo sailor;
			BarSailorController sailorController;
			// Resets all four slots to empty panels first, so slots beyond the end of a shorter
			// new array do not keep showing old sailors.
			ClearSailorList();
			// Each index of the array needs a matching SailorPanel child, and ClearSailorList only
			// relies on indices 0 to 3. A null array leaves the four empty panels.
			sailorArray_ = SailorManager.GetInstance().GetBarSailors();
			if(null == sailorArray_)
			{
				return;
			}
			i = 0;
			for(int _i = 0, _len = sailorArray_.Length; _i < _len; _i++)
			{
				i = _i;
				sailor = sailorArray_[i];
				if(null != sailor)
				{
					// Only filled slots get the select callback and their index. Null entries
					// become empty panels.
					sailorController = BarSailorController.Create(sailor, new ActionCallable<BarSailorController>(OnSelectSailor), gameObject);
					sailorController.SetIndex(i);
				}
				else
				{
					sailorController = BarSailorController.Create(gameObject);
				}
				ReplaceSailorPanel(i, sailorController);
			}
		}
		
		protected virtual void ClearSailorList()
		{
			for(int i = 0; i < 4; i++)
			{
				ReplaceSailorPanel(i, BarSailorController.Create(gameObject));
			}
		}
		
		private void RefreshAdvancedIcon()
		{
			// Shows the advanced refresh card icon while any card is held, otherwise the money
			// icon.
			if(KnapsackManager.GetInstance().HasItem(KnapsackType.BarAdvancedRefreshCard))
			{
				NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.BarAdvancedRefreshCard), advancedIconTrans);
			}
			else
			{
				NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.Money), advancedIconTrans);
			}
		}
	}
