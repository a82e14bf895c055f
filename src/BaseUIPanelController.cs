/*
 * Drives the main HUD panel: it localises the button captions, registers navigator target
 * positions, animates the collapsible navigation bar and sends button presses to the screens they
 * open. Start fills the labels and registers three VarDetect pairs, and Update then runs each pair
 * every frame, so the task shine and the newbie and sign-in icon pulses follow TaskManager state.
 * NextFrame records HUD and cabin positions with NavigatorManager, then opens the bar at once for
 * level 6 and above or collapses it without animation. OnExtend toggles between NavOpen and
 * NavClose, which share isClose_ and isShowShine_ and each take a screenshot once their 0.6 second
 * tweens end.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

[System.Serializable]
public class BaseUIPanelController : UIComponent
{
    /// <summary>
    /// Screen anchors whose world positions NextFrame hands to NavigatorManager; taskTrans is also
    /// the parent of the cloned task shine.
    /// </summary>
    public Transform navTrans;
    public Transform userInfoTrans;
    public Transform taskTrans;
    public Transform skillTrans;
    public Transform arenaTrans;
    public Transform transcriptTrans;
    /// <summary>
    /// Caption labels, each filled in Start from a basic_panel_*_title text key.
    /// </summary>
    public BtnTitle btnTitle;
    /// <summary>
    /// Halves of the collapsible bar: closing squashes the x one to zero width and the y one to
    /// zero height, and opening returns both to scale 1.
    /// </summary>
    public GameObject xOrderGameObject;
    public GameObject yOrderGameObject;
    /// <summary>
    /// Spun by a relative z rotation on every open and close.
    /// </summary>
    public GameObject compassObj;
    public GameObject cheatButtonObj;
    /// <summary>
    /// Used by AddCurrency for coin changes; AddCurrency checks it for null, so it may be left
    /// unassigned.
    /// </summary>
    public CurrencyAnimEffect coinAnimEffect;
    /// <summary>
    /// Template cloned under taskTrans, as the child named shine, while a task reward is waiting.
    /// </summary>
    public GameObject preShineAnimSprite;
    public GameObject giftButtonObj;
    public GameObject giftEngButtonObj;
    /// <summary>
    /// The newbie and sign-in buttons must hold children named Label and Icon, which Start and the
    /// DoShow handlers find by name.
    /// </summary>
    public GameObject newbieTaskButtonObj;
    public GameObject signInTaskButtonObj;
    public GameObject dailyTaskButtonObj;
    /// <summary>
    /// After any DisplayDailyTask*State call exactly one of these three is active.
    /// </summary>
    public GameObject dailyTaskUnStartObj;
    public GameObject dailyTaskStartObj;
    public GameObject dailyTaskFinishObj;

    /// <summary>
    /// Bar icons, faded to alpha 0 when the bar closes and to alpha 1 when it opens.
    /// </summary>
    public UIWidget[] iconWidgets;

    /// <summary>
    /// Child names passed to FindChild, so the button prefabs' children must carry exactly these
    /// names.
    /// </summary>
    [System.NonSerialized]
    private const string LABEL_NAME = "Label";
    [System.NonSerialized]
    private const string ICON_NAME = "Icon";

    /// <summary>
    /// True while the bar is collapsed; NavOpen and NavClose return at once when it already
    /// matches, so a repeated press does not restart the tweens.
    /// </summary>
    private bool isClose_;
    /// <summary>
    /// Set only when the open tween completes and cleared as soon as closing starts, so the task
    /// shine can show only over a fully open bar.
    /// </summary>
    private bool isShowShine_;

    /// <summary>
    /// Detect/show pairs added in Start and polled by Update.
    /// </summary>
    private List<VarDetect> varDetects_;
    /// <summary>
    /// Starts in the closed state; NextFrame later sets the real state from the player level.
    /// </summary>
    public BaseUIPanelController()
    {
        isClose_ = true;
        varDetects_ = new List<VarDetect>();
    }

    /// <summary>
    /// Groups the caption labels so they serialize as one block.
    /// </summary>
    [System.Serializable]
    public class BtnTitle
    {
        public UILabel battle;
        public UILabel eng;
        public UILabel friend;
        public UILabel gift;
        public UILabel help;
        public UILabel map;
        public UILabel money;
        public UILabel option;
        public UILabel rob;
        public UILabel shop;
        public UILabel skills;
        public UILabel task;
    }

    /// <summary>
    /// Marks the panel as a root UI before base.Start runs, turns input masking off, localises the
    /// captions and registers the detectors that Update polls.
    /// </summary>
    public override void Start()
    {
        isRootUI_ = true;
        base.Start();

        SetIsMaskInput(false);

        btnTitle.battle.text = LanguageManager.GetInstance().GetText("basic_panel_battle_title");
        btnTitle.eng.text = LanguageManager.GetInstance().GetText("basic_panel_eng_title");
        btnTitle.friend.text = LanguageManager.GetInstance().GetText("basic_panel_friend_title");
        btnTitle.gift.text = LanguageManager.GetInstance().GetText("basic_panel_gift_title");
        btnTitle.help.text = LanguageManager.GetInstance().GetText("basic_panel_help_title");
        btnTitle.map.text = LanguageManager.GetInstance().GetText("basic_panel_map_title");
        btnTitle.money.text = LanguageManager.GetInstance().GetText("basic_panel_money_title");
        btnTitle.option.text = LanguageManager.GetInstance().GetText("basic_panel_option_title");
        btnTitle.rob.text = LanguageManager.GetInstance().GetText("basic_panel_rob_title");
        btnTitle.shop.text = LanguageManager.GetInstance().GetText("basic_panel_shop_title");
        btnTitle.skills.text = LanguageManager.GetInstance().GetText("basic_panel_skills_title");
        btnTitle.task.text = LanguageManager.GetInstance().GetText("basic_panel_task_title");

        NGUITools.SetActive(cheatButtonObj, false);

        // The newbie and sign-in buttons have no BtnTitle entry; their captions sit in a Label
        // child and are set here instead.
        Transform newbieLabel = newbieTaskButtonObj.transform.FindChild(LABEL_NAME);
        Transform signInLabel = signInTaskButtonObj.transform.FindChild(LABEL_NAME);

        NGUIUtility.SetLabelText(
            LanguageManager.GetInstance().GetText("dialog_newbie_task_title"),
            newbieLabel);
        NGUIUtility.SetLabelText(
            LanguageManager.GetInstance().GetText("dialog_sign_in_task_title"),
            signInLabel);

        // Each VarDetect pairs a predicate with a handler that takes a bool state; Update runs
        // them in the order they are added here.
        VarDetect taskDetect = new VarDetect(DetectTask, DoShowTask);
        varDetects_.Add(taskDetect);
        VarDetect newbieTaskDetect = new VarDetect(DetectNewbieTask, DoShowNewbieTask);
        varDetects_.Add(newbieTaskDetect);
        VarDetect signInTaskDetect = new VarDetect(DetectSignInTask, DoShowSignInTask);
        varDetects_.Add(signInTaskDetect);
    }

    /// <summary>
    /// Registers every navigator target first, then sets the bar's starting state with no tweens.
    /// </summary>
    public override void NextFrame()
    {
        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_ALL,
            navTrans.position);

        // The slot after TYPE_ALL points at the same nav anchor as TYPE_ALL itself.
        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_ALL + 1,
            navTrans.position);

        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_USERINFO,
            userInfoTrans.position);

        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_TASK,
            taskTrans.position);

        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_SKILLS,
            skillTrans.position);

        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_ARENA,
            arenaTrans.position);

        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_TRANSCRIPT,
            transcriptTrans.position);

        Vector3 pos;

        // Cabin positions are in world space and are converted with ToNGUIPoint before they are
        // registered, unlike the HUD anchors above.
        pos = CabinManager.GetInstance().GetCabinPosition(
            GlobalConfig.GetCabinIndex(0, 0));
        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_MILITARY_ONE,
            UIManager.GetInstance().ToNGUIPoint(pos));

        pos = CabinManager.GetInstance().GetCabinPosition(
            GlobalConfig.GetCabinIndex(1, 0));
        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_BUSINESS_ONE,
            UIManager.GetInstance().ToNGUIPoint(pos));

        pos = CabinManager.GetInstance().GetCabinPosition(
            GlobalConfig.GetCabinIndex(1, 1));
        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_BUSINESS_TWO,
            UIManager.GetInstance().ToNGUIPoint(pos));

        pos = CabinManager.GetInstance().GetCabinPosition(
            GlobalConfig.GetCabinIndex(1, 2));
        NavigatorManager.GetInstance().AddPos(
            (int)NAVIGATOR_TYPE.TYPE_BUSINESS_THREE,
            UIManager.GetInstance().ToNGUIPoint(pos));

        pos = CabinManager.GetInstance().GetCabinPosition(
            GlobalConfig.GetCabinIndex(2, 0));
        NavigatorManager.GetInstance().AddPos((int)NAVIGATOR_TYPE.TYPE_LIVING, UIManager.GetInstance().ToNGUIPoint(pos));

        // At level 6 or above the flags are set directly, and NavOpenCallback enables the shine at
        // once; below that the icons and both bar halves are collapsed instantly to agree with
        // isClose_ = true.
        if(PlayerInfo.GetInstance().GetLevel() >= 6)
        {
            isClose_ = false;
            NavOpenCallback();
        }
        else
        {
            for(int i = 0; i < iconWidgets.Length; ++i)
            {
                Color color = iconWidgets[i].color;
                color.a = 0;
                iconWidgets[i].color = color;
            }

            // The same end scales NavClose tweens to, so a later NavOpen starts from the state a
            // close would leave.
            xOrderGameObject.transform.localScale = new Vector3(0, 1, 1);
            yOrderGameObject.transform.localScale = new Vector3(1, 0, 1);

            isClose_ = true;
        }
    }

    /// <summary>
    /// Polls every registered detector once per frame.
    /// </summary>
    public virtual void Update()
    {
        foreach(VarDetect varDetect in varDetects_)
            varDetect.Update();
    }
    
    /// <summary>
    /// Only coin changes are animated; other currency types, or a missing coinAnimEffect, do
    /// nothing. startNum_ and addNum_ go straight to Play.
    /// </summary>
    public virtual void AddCurrency(CurrencyPack numberPack)
    {
        if (numberPack.currencyType_ == MoneyType.Coin && coinAnimEffect != null )
           coinAnimEffect.Play(numberPack.startNum_, numberPack.addNum_);
    }

    /// <summary>
    /// Single toggle entry for the bar, choosing the direction from isClose_.
    /// </summary>
    public virtual void OnExtend()
    {
        if(isClose_)
            NavOpen();
        else
            NavClose();
    }

    /// <summary>
    /// Collapses the bar with 0.6 second tweens; isShowShine_ is cleared before they start, so
    /// DetectTask reports false from the next Update while the close is still animating.
    /// </summary>
    public virtual void NavClose()
    {
        if(isClose_)
            return;

        isClose_ = true;					
        isShowShine_ = false;
			
        HOTween.To(xOrderGameObject.transform, 0.6f, new TweenParms()
                   .Prop ("localScale", new Vector3(0, 1, 1))
                   .Ease(EaseType.EaseInBack)).Play();

        HOTween.To(yOrderGameObject.transform, 0.6f, new TweenParms()
                    .Prop ("localScale", new Vector3(1, 0, 1))
                    .Ease(EaseType.EaseInBack)).Play();

        // Relative rotation: 990 degrees here plus 810 in NavOpen add up to 1800, five full turns,
        // so an open and close cycle leaves the compass where it started.
        HOTween.To(compassObj.transform, 0.6f, new TweenParms()
                   .Prop("rotation", new Vector3(0, 0, 990), true)
                   .Ease(EaseType.EaseOutBounce)).Play();

        for(int i = 0; i < iconWidgets.Length; ++i)
        {
            // Only alpha changes; the tween keeps the widget's current RGB values.
            Color color = iconWidgets[i].color;
            color.a = 0;
            HOTween.To(iconWidgets[i], 0.6f, new TweenParms()
                       .Prop ("color", color)
                       .Ease(EaseType.Linear)).Play ();
        }
		
        // The screenshot waits as long as the tweens, so it captures the finished layout.
        StartCoroutine(DelayScreenshot());
    }
	
    /// <summary>
    /// Each NavOpen or NavClose starts its own coroutine, so toggling twice within 0.6 seconds
    /// yields two screenshots.
    /// </summary>
    public virtual IEnumerator DelayScreenshot ()
    {
        yield return new WaitForSeconds(0.6f);
		
        UIManager.GetInstance().Screenshot();
    }

    /// <summary>
    /// Expands the bar; isShowShine_ stays false until the x scale tween's OnComplete calls
    /// NavOpenCallback, so the shine waits the full 0.6 seconds.
    /// </summary>
    public virtual void NavOpen()
    {
        if(!isClose_)
            return;

        isClose_ = false;
        
        // Only this tween carries the completion callback; the others run for the same duration
        // and finish at the same time.
        HOTween.To(xOrderGameObject.transform, 0.6f, new TweenParms()
                   .Prop ("localScale", new Vector3(1, 1, 1))
                   .Ease(EaseType.EaseOutBack)
                   .OnComplete (NavOpenCallback)).Play();

        HOTween.To(yOrderGameObject.transform, 0.6f, new TweenParms()
                    .Prop ("localScale", new Vector3(1, 1, 1))
                    .Ease(EaseType.EaseOutBack)).Play();

        HOTween.To(compassObj.transform, 0.6f, new TweenParms()
                   .Prop("rotation", new Vector3(0, 0, 810), true)
                   .Ease(EaseType.EaseOutBounce)).Play();

        for(int i = 0; i < iconWidgets.Length; ++i)
        {
            Color color = iconWidgets[i].color;
            color.a = 1;
            HOTween.To(iconWidgets[i], 0.6f, new TweenParms()
                       .Prop ("color", color)
                       .Ease(EaseType.Linear)).Play ();
        }

        StartCoroutine(DelayScreenshot());
    }
	
    /// <summary>
    /// Enables the task shine; called at the end of the open tween, or directly by NextFrame for
    /// players of level 6 and above.
    /// </summary>
    void NavOpenCallback()
    {
        isShowShine_ = true;
    }
	
    /// <summary>
    /// Returns the isMask_ field as it stands.
    /// </summary>
    public override bool IsMaskInput ()
    {
        return isMask_;
    }

    #region CALLBACK

    public virtual void OnMoneyToCoin()
    {
        MoneyToCoinController.Create();
    }

    public virtual void OnCheat()
    {
        CheatController.Create();
    }

    /// <summary>
    /// Skills, daily tasks, help, friends and options do nothing while GameManager.CanTouch is
    /// false; the other handlers open their screens regardless.
    /// </summary>
    public virtual void OnEnterSkills ()
    {
        if(!GameManager.GetInstance().CanTouch())
            return;

        SkillController.Create();

        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSkill);
    }

    /// <summary>
    /// Below GlobalConfigManager.BaseLevelOfArena this shows a tip with the required level
    /// formatted into the text, and opens nothing and plays no sound.
    /// </summary>
    public virtual void OnEnterArena ()
    {
        if(PlayerInfo.GetInstance().GetLevel() < GlobalConfigManager.BaseLevelOfArena)
        {
            WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText(
                "dialog_arena_no_enough_level"), GlobalConfigManager.BaseLevelOfArena));
            
            return;
        }

        ArenaController.Create();

        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageArena);
    }

    public virtual void OnUserInfo (GameObject target)
    {
        UserInfoController.Create();
    }

    public virtual void OnStory ()
    {
        MapController.Create();
    }


    public virtual void OnDailyTasks ()
    {
        if(!GameManager.GetInstance().CanTouch())
            return;

        TaskController.Create();

        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageTask);
    }

    public virtual void OnHelp ()
    {
        if(!GameManager.GetInstance().CanTouch())
            return;
        
        HelpTabController.Create();
    }

    public virtual void OnFriend ()
    {
        if(!GameManager.GetInstance().CanTouch())
            return;

        FriendTabController.Create(false);
    }

    /// <summary>
    /// The VelneVia platform group gets its own options screen; every other platform uses
    /// OptionController.
    /// </summary>
    public virtual void OnOption ()
    {
        if(!GameManager.GetInstance().CanTouch())
            return;
		
		if(SystemConstant.PLATFORM == PlatformGroupType.VelneVia)
		{
			VelneViaOptionController.Create();
		}
		else
		{
        	OptionController.Create();
		}
    }

    /// <summary>
    /// Gated the same way as the arena, using BaseLevelOfPillage and the rob text key.
    /// </summary>
    public virtual void OnRob ()
    {
        if(PlayerInfo.GetInstance().GetLevel() < GlobalConfigManager.BaseLevelOfPillage)
        {
            WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText(
                "dialog_rob_no_enough_level"), GlobalConfigManager.BaseLevelOfPillage));
            
            return;
        }

        RobTabController.Create();
    }

    public virtual void OnGift ()
    {
        GiftController.Create();
    }

    public virtual void OnGiftEng ()
    {
        GiftEngController.Create();
    }

    public virtual void OnShop ()
    {
        ShopController.Create();
    }

    public virtual void OnNewbieTask()
    {
        NewbieTaskController.Create();
    }

    public virtual void OnSignInTask()
    {
        SignInTaskController.Create();
    }

    public virtual void OnDailyTask()
    {
        DailyTaskController.Create();
    }

    #endregion

    /// <summary>
    /// A next-exp value of 0 or less is shown as MAX instead of a number; the nine values fill the
    /// light_tip_player_detail placeholders in the order listed, and the tip opens at the clicked
    /// object.
    /// </summary>
    public virtual void OnPlayerDetail (GameObject target)
    {
        string expNextString= null;

        if(PlayerInfo.GetInstance().GetNextExp() <= 0)
            expNextString = "MAX";
        else
            expNextString = PlayerInfo.GetInstance().GetNextExp().ToString();

        // The nobility entry is looked up by the player's nobility level, and its localised name
        // is shown.
        NobilityInfo nobility = NobilityManager.GetInstance().Get(PlayerInfo.GetInstance().GetNobilityLevel());

        LightTipController.Create(string.Format(
                                        LanguageManager.GetInstance().GetText("light_tip_player_detail"),
                                        PlayerInfo.GetInstance().GetUserName(),
                                        PlayerInfo.GetInstance().GetLevel(),
                                        PlayerInfo.GetInstance().GetExp(),
                                        expNextString,
                                        PlayerInfo.GetInstance().GetPhysicalPower(),
                                        PlayerInfo.GetInstance().GetVipLevel(),
                                        nobility.GetLocalName(),
                                        PlayerInfo.GetInstance().GetRankString(),
                                        PlayerInfo.GetInstance().GetRobRankString()),
                                            16,
                                            target.transform.position);

    }

    /// <summary>
    /// Capacity is passed before the current coin count; the text key decides how the two appear.
    /// </summary>
    public virtual void OnCoinDetail (GameObject target)
    {
        LightTipController.Create(string.Format(
                                        LanguageManager.GetInstance().GetText("light_tip_coin_detail"),
                                        PlayerInfo.GetInstance().GetCoinCapacity(),
                                        PlayerInfo.GetInstance().GetCoin()),
                                            20,
                                            target.transform.position);
    }

    public virtual void OnMoneyDetail (GameObject target)
    {
        LightTipController.Create(string.Format(
                                        LanguageManager.GetInstance().GetText("light_tip_money_detail"),
                                        PlayerInfo.GetInstance().GetMoney()),
                                            16,
                                            target.transform.position);
    }

    public virtual void OnReputeDetail (GameObject target)
    {
        LightTipController.Create(string.Format(
                                        LanguageManager.GetInstance().GetText("light_tip_repute_detail"),
                                        PlayerInfo.GetInstance().GetRepute()),
                                            20,
                                            target.transform.position);
    }

    public virtual void OnWorkerDetail (GameObject target)
    {
        LightTipController.Create(string.Format(
                                        LanguageManager.GetInstance().GetText("light_tip_worker_detail"),
                                        PlayerInfo.GetInstance().GetBuilderNum(),
                                        PlayerInfo.GetInstance().GetBuildingCount()),
                                            16,
                                            target.transform.position);
    }

    public virtual void OnShieldDetail (GameObject target)
    {
        // Remaining shield time is the difference between the shield end and the current time,
        // divided by 60 and truncated: 3000 gives 50, while 59 gives 0 and falls through to the
        // not-defended text.
        int shieldTime = (int)((PlayerInfo.GetInstance().GetShiledTime() - GameManager.GetInstance().GetCurrentTime())/60);

        if(shieldTime > 0)
            LightTipController.Create(string.Format(
                                        LanguageManager.GetInstance().GetText("light_tip_defend_detail"),
                                        shieldTime),
                                            18,
                                            target.transform.position);
        else
            LightTipController.Create(LanguageManager.GetInstance().GetText("light_tip_not_defend_detail"),
                                            18,
                                            target.transform.position);
    }

    /// <summary>
    /// The Display/Hide pairs only switch the linked objects on or off and keep no state of their
    /// own.
    /// </summary>
    public virtual void DisplayGiftButton()
    {
        NGUITools.SetActive(giftButtonObj, true);
    }
    
    public virtual void HideGiftButton()
    {
        NGUITools.SetActive(giftButtonObj, false);
    }

    public virtual void DisplayGiftEngButton()
    {
        NGUITools.SetActive(giftEngButtonObj, true);
    }

    public virtual void HideGiftEngButton()
    {
        NGUITools.SetActive(giftEngButtonObj, false);
    }

    public virtual void DisplayNewbieTaskButton()
    {
        NGUITools.SetActive(newbieTaskButtonObj, true);
    }

    public virtual void HideNewbieTaskButton()
    {
        NGUITools.SetActive(newbieTaskButtonObj, false);
    }

    public virtual void DisplaySignInTaskButton()
    {
        NGUITools.SetActive(signInTaskButtonObj, true);
    }

    public virtual void HideSignInTaskButton()
    {
        NGUITools.SetActive(signInTaskButtonObj, false);
    }

    public virtual void DisplayDailyTaskButton()
    {
        NGUITools.SetActive(dailyTaskButtonObj, true);
    }

    public virtual void HideDailyTaskButton()
    {
        NGUITools.SetActive(dailyTaskButtonObj, false);
    }

    /// <summary>
    /// Each daily-task state method turns one indicator on and the other two off.
    /// </summary>
    public virtual void DisplayDailyTaskUnStartState()
    {
        NGUITools.SetActive(dailyTaskUnStartObj, true);
        NGUITools.SetActive(dailyTaskStartObj, false);
        NGUITools.SetActive(dailyTaskFinishObj, false);
    }

    public virtual void DisplayDailyTaskStartState()
    {
        NGUITools.SetActive(dailyTaskUnStartObj, false);
        NGUITools.SetActive(dailyTaskStartObj, true);
        NGUITools.SetActive(dailyTaskFinishObj, false);
    }

    public virtual void DisplayDailyTaskFinishState()
    {
        NGUITools.SetActive(dailyTaskUnStartObj, false);
        NGUITools.SetActive(dailyTaskStartObj, false);
        NGUITools.SetActive(dailyTaskFinishObj, true);
    }

    /// <summary>
    /// True only when the bar has fully opened and TaskManager has a reward to show; TaskManager is
    /// not queried while the shine is disabled.
    /// </summary>
    bool DetectTask()
    {
        bool state = isShowShine_;
        if(state)
        {
            state = TaskManager.GetInstance().IsShowReward();
        }
        return state;
    }

    /// <summary>
    /// On true, clones the shine template under taskTrans and names it shine; on false, destroys a
    /// child by that name if there is one, so the name links the two branches.
    /// </summary>
    void DoShowTask(bool newState)
    {
        if(newState)
        {
            GameObject preBuild = HTUtility.BuildPrefab(preShineAnimSprite, taskTrans);
            preBuild.name = "shine";
        }
        else
        {
            Transform shine = taskTrans.FindChild("shine");
            if(shine != null)
                GameObject.Destroy(shine.gameObject);
        }
    }

    /// <summary>
    /// Pulses the newbie button icon while TaskManager reports a newbie reward.
    /// </summary>
    bool DetectNewbieTask()
    {
        return TaskManager.GetInstance().IsShowNewbieReward();
    }

    /// <summary>
    /// On true, tweens the icon's scale toward 0.8 over 1 second and back forever (-1 loops, yoyo);
    /// on false, kills every HOTween tween on that icon transform.
    /// </summary>
    void DoShowNewbieTask(bool newState)
    {
        Transform iconTrans = newbieTaskButtonObj.transform.FindChild(ICON_NAME);

        if(newState)
            HOTween.To(iconTrans, 1, new TweenParms().Prop ("localScale", new Vector3(0.8f, 0.8f, 1)).Loops(-1, LoopType.Yoyo)).Play();
        else
            HOTween.Kill (iconTrans);
    }

    /// <summary>
    /// True if either the daily or the total sign-in reward is pending; the total one is checked
    /// only when the daily one is false.
    /// </summary>
    bool DetectSignInTask()
    {
        bool state = TaskManager.GetInstance().IsShowSignInReward();
        if(!state)
        {
            state = TaskManager.GetInstance().IsShowTotalSignInReward();
        }
        return state;
    }

    /// <summary>
    /// Same pulse and kill handling as the newbie icon, applied to the sign-in button's icon.
    /// </summary>
    void DoShowSignInTask(bool newState)
    {
        Transform iconTrans = signInTaskButtonObj.transform.FindChild(ICON_NAME);

        if(newState)
            HOTween.To(iconTrans, 1, new TweenParms().Prop ("localScale", new Vector3(0.8f, 0.8f, 1)).Loops(-1, LoopType.Yoyo)).Play();
        else
            HOTween.Kill (iconTrans);
    }

}
