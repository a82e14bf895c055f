/*
 * Drives the elite-story panel: it shows the current chapter's rewards, enemies and remaining
 * fights, holds a three-slot lineup and starts the battle. Init localizes the labels, takes the
 * chapter from EliteStoryManager, draws it and asks the server for candidate members, which fill
 * memberInfos_. selectMemberInfos_ is the lineup, with slot 0 reset to the player's own unit on
 * each redraw. AssignNullPlace, UncheckMember and ExchangeMember edit the lineup, and
 * RefreshSelectPlayers rebuilds the slot widgets from it. OnFight checks fight count, power and
 * lineup size before sending the fight request, and the reply loads the battle scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class EliteStoryController : UIRootComponent {
	[NonSerialized]
	private const string ELITE_STORY_PATH = "GUI/Transcript/ElitePanel";
	[NonSerialized]
	private const string LABEL_FORMAT = "{0}:";
	[NonSerialized]
	private const string MEMBERS_KEY = "members";
	[NonSerialized]
	private const string SELECTED_MEMBERS_KEY = "gpIds";

	public GameObject prePlayerObject;
	public GameObject preAddPlayerObject;

    [Serializable]
	public class RightSide {
		public UILabel eliteStoryIdLabel;

		public UILabel ppLabel;
		public UILabel ppTxt;

		public UILabel coinLabel;
		public UILabel coinTxt;

		public UILabel expLabel;
		public UILabel expTxt;

		public GameObject[] slotObjs;
	}

	public UILabel titleLabel_;
	public UILabel closeButtonLabel_;

	public RightSide right_;

	public UILabel remainFightTimeLabel;

	public UILabel enemyFleetLabel_;
	public UILabel myFleetLabel_;

	public GameObject[] enemySlots_;
	public GameObject[] playerSlots_;

	public GameObject preAnchorLight_;
	public GameObject nextAnchorLight_;

	private List<ElitePlayerItem> eliteEnemies_;

	/// <summary>
	/// memberInfos_ is the server's candidate list. selectMemberInfos_ is the three slots in
	/// display order, where null marks an empty slot.
	/// </summary>
	private List<PlayerAbilityInfo> memberInfos_;
	private PlayerAbilityInfo[] selectMemberInfos_;

	/// <summary>
	/// The widget currently in each lineup slot, either an add button or a member card, kept so
	/// that each rebuild can destroy it first.
	/// </summary>
	private ListItemController[] playerItems_;

	private EliteStory eliteStory_;

	/// <summary>
	/// Both arrays hold three slots. RefreshSelectPlayers indexes playerSlots_ and playerItems_
	/// with the same index, so playerSlots_ needs at least three entries.
	/// </summary>
	public EliteStoryController() {
		eliteEnemies_ = new List<ElitePlayerItem>();

		memberInfos_ = new List<PlayerAbilityInfo>();
		selectMemberInfos_ = new PlayerAbilityInfo[3];

		playerItems_ = new ListItemController[3];
	}


	/// <summary>
	/// Loads the panel prefab from Resources and initializes it for the given chapter id. The
	/// chapter must be present in EliteStoryManager for the redraw to work.
	/// </summary>
	public static EliteStoryController Create(int chapterId) {
		GameObject obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(ELITE_STORY_PATH)));
		EliteStoryController eliteStoryController = obj.GetComponent<EliteStoryController>();
		eliteStoryController.Init(chapterId);

		return eliteStoryController;
	}


	public virtual void Init(int chapterId) {
		// 初始化界面
		titleLabel_.text = LanguageManager.GetInstance().GetText("dialog_elite_story_title");
		closeButtonLabel_.text = LanguageManager.GetInstance().GetText("dialog_button_close");

		enemyFleetLabel_.text = LanguageManager.GetInstance().GetText("elite_story_enemies_name");
		myFleetLabel_.text = LanguageManager.GetInstance().GetText("elite_story_our_ship_name");

		right_.ppLabel.text = LanguageManager.GetInstance().GetText("dialog_label_spend_pp");
		right_.coinLabel.text = LanguageManager.GetInstance().GetText("dialog_label_get_coin");
		right_.expLabel.text = LanguageManager.GetInstance().GetText("dialog_label_get_exp");



		eliteStory_ = EliteStoryManager.GetInstance().GetEliteStory(chapterId);
		// 刷新精英副本信息
		RefreshEliteStoryInfo();

		// 请求成员信息
		RequireMembers();
	}

	/** 刷新内容 **/
	private void RefreshEliteStoryInfo() {
		// 设置精英副本id
		right_.eliteStoryIdLabel.text = (eliteStory_.GetChapterId()/100).ToString();
			
		// 消耗的体力 获得的金币 经验
		right_.ppTxt.text = eliteStory_.GetCostPhysicalPower().ToString();
		right_.coinTxt.text = eliteStory_.GetRewardCoin().ToString();
		right_.expTxt.text = eliteStory_.GetRewardExp().ToString();

		// 创建奖励
		RewardToSlotHelper.Create(eliteStory_.GetRewardInfo(), right_.slotObjs, true);

		// 对应的角色
		List<StoryEnemy> enemies = eliteStory_.GetEnemies();
		// Cards from the previous chapter are destroyed immediately so that paging leaves no old
		// cards behind. One card per enemy then goes into enemySlots_ in list order, which needs
		// at least as many enemy slots as the chapter has enemies.
		foreach (ElitePlayerItem eliteEnemy in eliteEnemies_) {
			DestroyImmediate(eliteEnemy.gameObject);
		}
		eliteEnemies_.Clear();

		int index = 0;
		foreach (StoryEnemy enemyInfo in enemies) {
			// 处理敌方
			ElitePlayerItem enemy = ElitePlayerItem.Create(prePlayerObject, this, enemySlots_[index].transform, index, enemyInfo);
			eliteEnemies_.Add(enemy);

			++index;
		}

		// 重新初始化
		PlayerAbilityInfo playerInfo = new PlayerAbilityInfo();
        playerInfo.InitMySelf();

		// Every redraw, including paging, replaces the lineup with a fresh array holding only the
		// player's own unit, so members chosen earlier are dropped.
		selectMemberInfos_ = new PlayerAbilityInfo[3];
		// 防止只有一个的时候 看不见自己
		selectMemberInfos_[0] = playerInfo;
		RefreshSelectPlayers();

		RefreshFightTime();

		// 处理翻页按钮
		HandlePageAnchor(eliteStory_.GetChapterId());
	}

	/** 处理翻页按钮 **/
	private bool HandlePageAnchor(int chapterId) {
		int preChapterId = chapterId - 100;
		int nextChapterId = chapterId + 100;

		preAnchorLight_.SetActive(EliteStoryManager.GetInstance().IsEliteStoryUnlock(preChapterId));
		nextAnchorLight_.SetActive(EliteStoryManager.GetInstance().IsEliteStoryUnlock(nextChapterId));

		return false;
	}

	/// <summary>
	/// Paging keeps this panel and only swaps eliteStory_ before redrawing. A locked or missing
	/// neighbour leaves the page as it is.
	/// </summary>
	public virtual void OnNextPage(GameObject btnObject) {
		int nextEliteStory = eliteStory_.GetChapterId() + 100;
		if (!EliteStoryManager.GetInstance().IsEliteStoryUnlock(nextEliteStory)) {
			return;
		}

		eliteStory_ = EliteStoryManager.GetInstance().GetEliteStory(nextEliteStory);
		RefreshEliteStoryInfo();
	}

	public virtual void OnPrePage(GameObject btnObject) {
		int preEliteStory = eliteStory_.GetChapterId() - 100;
		if (!EliteStoryManager.GetInstance().IsEliteStoryUnlock(preEliteStory)) {
			return;
		}

		eliteStory_ = EliteStoryManager.GetInstance().GetEliteStory(preEliteStory);
		RefreshEliteStoryInfo();
	}

	/** 剩余次数 **/
	private void RefreshFightTime() {
		// The localized text is a format string whose {0} receives the remaining count.
		string label = LanguageManager.GetInstance().GetText("elite_story_remain_fight_time");
		label = String.Format(label, eliteStory_.GetAvailableCount().ToString());

		remainFightTimeLabel.text = label;
	}

    /// <summary>
    /// Asks the server for the members usable in this chapter; the reply arrives in
    /// OnRequireMembersSuccess.
    /// </summary>
    private void RequireMembers() {
        SocketNetCommand request = new SocketNetCommand(NetProtocol.ON_ELITESTORY_MEMBER, OnRequireMembersSuccess);
        request.AddField("chapterId", eliteStory_.GetChapterId());

        SocketManager.GetInstance().Send(request);
    }

    /// <summary>
    /// Rebuilds memberInfos_ from the members array, one PlayerAbilityInfo per element, after first
    /// computing the player's skill levels.
    /// </summary>
    private void OnRequireMembersSuccess(JsonValue json) {
		memberInfos_.Clear();

		// 加载玩家
        PlayerManager.GetInstance().CalSkillLevel(PlayerInfo.GetInstance());
        JsonValue membersInfo = json.Get(MEMBERS_KEY);
        for (int index = 0; index < membersInfo.GetLength(); ++index) {
            JsonValue member = membersInfo.Get(index);
            
            PlayerAbilityInfo playerAbilityInfo = new PlayerAbilityInfo();
            playerAbilityInfo.Init(member);

            memberInfos_.Add(playerAbilityInfo);
        }
    }

    public virtual void OnClose() {
        EndWithMask();
    }

    public virtual void SelectEnemy(ListItemController itemContoller) {
    	ElitePlayerItem elitePlayerItem = (ElitePlayerItem)itemContoller;
    }

    /// <summary>
    /// The picker opens only when there is at least one candidate. Before the member reply arrives,
    /// or if the reply was empty, the add button does nothing.
    /// </summary>
    public virtual void OnAddMemeber(ListItemController itemContoller) {
		if (memberInfos_ == null || memberInfos_.Count <= 0) {
			return;
		}

		EliteStoryMemberController.Create(this);
    }

	/// <summary>
	/// Redraws the lineup when this panel becomes active again, so that changes made to
	/// selectMemberInfos_ while another panel was on top are shown.
	/// </summary>
	public override void OnResume() {
		base.OnResume();

		// 刷新
		RefreshSelectPlayers();
	}
	
	/// <summary>
	/// Destroys each slot's old widget immediately, then fills the slot with an add button if it is
	/// null or a member card if it is filled. Both kinds are given OnAddMemeber as their callback.
	/// DestroyImmediate also removes any drag copy under the old card.
	/// </summary>
	public virtual void RefreshSelectPlayers() {
		for (int index = 0; index < selectMemberInfos_.Length; ++index) {
    		if (playerItems_[index] != null) {
    			DestroyImmediate((playerItems_[index] as MonoBehaviour).gameObject);
    		}

    		// 没有角色
            if (selectMemberInfos_[index] == null) {
    			EliteAddItem item = EliteAddItem.Create(preAddPlayerObject, playerSlots_[index].transform);
    			item.SetCallback(CallableAdapter.Create<ListItemController>(OnAddMemeber));
            	playerItems_[index] = item;
    		} else {
    			ElitePlayerItem item = ElitePlayerItem.Create(prePlayerObject, this, playerSlots_[index].transform, index, selectMemberInfos_[index]);
    			item.SetCallback(CallableAdapter.Create<ListItemController>(OnAddMemeber));
    			playerItems_[index] = item;
    		}
    	}
	}

	public virtual List<PlayerAbilityInfo> GetMemberInfos() {
		return memberInfos_;
	}

	public virtual PlayerAbilityInfo[] GetSelectMemberInfos() {
		return selectMemberInfos_;
	}

    /// <summary>
    /// Checks in order: remaining fights, then physical power, then lineup size. With exactly one
    /// member, a confirmation dialog calls OnRequestFight on accept. Otherwise the request goes out
    /// directly unless a scene is already loading.
    /// </summary>
    public virtual void OnFight(GameObject fightObject) {
    	if (!eliteStory_.CouldFight()) {
    		WeakTipController.Create(LanguageManager.GetInstance().GetText("elite_story_no_count"));
    	} else if (!PlayerInfo.GetInstance().IsPhysicalPowerEnough(eliteStory_.GetCostPhysicalPower())) {
            NetUtility.ShowBuyPhysicalPowerDialog();
    	} else if (GetSelectMembersLength() == 1) {
    		UIConfirmController confirm = UIConfirmController.CreateWithText(OnRequestFight, null, LanguageManager.GetInstance().GetText("elite_story_members_lack_confirm"));
            confirm.SetIsHideMaskLayer(false);
            return;
    	} else {
    		if (HTSceneManager.GetInstance().IsLoadingScene()) return;

            OnRequestFight();
    	}
    }

    /// <summary>
    /// Sends the chapter id and the user ids of the filled slots in slot order; OnFightSuccess
    /// handles the reply.
    /// </summary>
    public virtual void OnRequestFight() {
    	SocketNetCommand request = new SocketNetCommand(NetProtocol.ON_ELITESTORY_FIGHT, OnFightSuccess);
        request.AddField("chapterId", eliteStory_.GetChapterId());
        request.AddField(SELECTED_MEMBERS_KEY, BuildMembersJson());

        SocketManager.GetInstance().Send(request);
    }

    /// <summary>
    /// Applies the result before changing scene: the new physical power, unlocking the next elite
    /// chapter on a win, the server's remaining count and the currency rewards.
    /// </summary>
    public virtual void OnFightSuccess(JsonValue json) {
    	// 解析体力
        PlayerInfo.GetInstance().SetPhysicalPower(json.Get("pp").GetInt());
        
		// 解析是否成功
        bool isWin = json.Get("isWin").GetInt() == 0 ? false : true;
        if (isWin) {
        	// 开启下一精英副本
        	EliteStoryManager.GetInstance().OpenNextEliteStory(eliteStory_.GetChapterId());
		}
        eliteStory_.SetAvailaleCount(json.Get("availCount").GetInt());

        // 解析货币数量
        RewardInfo rewardInfo = NetUtility.ProcessCurrency(json);
        PlayerInfo.GetInstance().ReceiveRewardForTranscript(rewardInfo);

        List<PlayerAbilityInfo> friends = new List<PlayerAbilityInfo>();
        System.Object supportMemberData = null;

        // Collects lineup members who are neither the player nor already friends. If there are
        // any, one is picked at random for the StoryPage; otherwise the page gets null. Integer
        // Random.Range excludes its upper bound, so the index stays in range.
        foreach (PlayerAbilityInfo info in selectMemberInfos_) {
			if (info == null) {
				continue;
			}
			
			if (info.GetUserId() == PlayerInfo.GetInstance().GetUserId()) {
				continue;
			}

			if (info.IsFriend()) {
				continue;
			}

            friends.Add(info);
        }

		if (friends.Count > 0) {
			supportMemberData = friends[UnityEngine.Random.Range(0, friends.Count)];
		}
		
		StoryPage page = new StoryPage(eliteStory_.GetChapterId(), (AbilityInfo)supportMemberData);
		// The story page is stored in the session only when the guide is not running.
		if (!GuideManager.GetInstance().IsWorking()) {
			SessionManager.GetInstance().SetStoryPage(page);
		}
		
        BattleParams battleParams = new BattleParams(BattleSourceType.story, json);
        BattlePlayerScene story = BattlePlayerScene.Create(battleParams);
        HTSceneManager.GetInstance().LoadScene(story);
    }

    // judge
    public virtual bool Exist(PlayerAbilityInfo memberInfo) {
    	foreach (PlayerAbilityInfo info in selectMemberInfos_) {
    		if (info == memberInfo) {
    			return true;
    		}
    	}

    	return false;
    }


    /// <summary>
    /// Puts the member in the first empty slot and returns false when all three are filled. It does
    /// not check whether the member is already present.
    /// </summary>
    public virtual bool AssignNullPlace(PlayerAbilityInfo memberInfo) {
    	for (int index = 0; index < selectMemberInfos_.Length; ++index) {
    		if (selectMemberInfos_[index] == null) {
    			selectMemberInfos_[index] = memberInfo;
    			return true;
    		}
    	}

        return false;
    }

    /// <summary>
    /// Clears every slot holding this exact object, leaving a null gap that RefreshSelectPlayers
    /// shows as an add button.
    /// </summary>
    public virtual void UncheckMember(PlayerAbilityInfo memberInfo) {
		for (int index = 0; index < selectMemberInfos_.Length; ++index) {
    		if (memberInfo == selectMemberInfos_[index]) {
    			selectMemberInfos_[index] = null;
    		}
    	}
    }

    /// <summary>
    /// Finds both slots and swaps their contents. An info that is not found keeps index 0; for
    /// example, if memberInfo2 is absent and memberInfo1 sits in slot 2, slot 0 gets memberInfo1
    /// and slot 2 gets memberInfo2.
    /// </summary>
    public virtual void ExchangeMember(PlayerAbilityInfo memberInfo1, PlayerAbilityInfo memberInfo2) {
		int member1Index = 0;
		int member2Index = 0;

		for (int index = 0; index < selectMemberInfos_.Length; ++index) {
    		if (memberInfo1 == selectMemberInfos_[index]) {
    			member1Index = index;
    		} else if (memberInfo2 == selectMemberInfos_[index]){
    			member2Index = index;
    		}
    	}

    	selectMemberInfos_[member2Index] = memberInfo1;
    	selectMemberInfos_[member1Index] = memberInfo2;
    }
    
    /// <summary>
    /// Adds user ids from filled slots only, so empty slots shorten the array instead of sending
    /// nulls.
    /// </summary>
    private JsonValue BuildMembersJson() {
    	JsonValue container = JsonValue.Array();

		for (int index = 0; index < selectMemberInfos_.Length; ++index) {
    		if (selectMemberInfos_[index] == null) {
    			continue;
    		}

    		container.Add(selectMemberInfos_[index].GetUserId());
    	}

    	return container;
    }

    /// <summary>
    /// Counts the non-null slots, giving a value from 0 to 3.
    /// </summary>
    public virtual int GetSelectMembersLength() {
    	int size = 0;

    	for (int index = 0; index < selectMemberInfos_.Length; ++index) {
    		if (selectMemberInfos_[index] == null) {
    			continue;
    		}

    		++size;
    	}

    	return size;
    }

}
