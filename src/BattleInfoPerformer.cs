/*
 * Drives one side's battle panel: a health bar with a trailing delayed bar, a turn counter, rows
 * of skill and buff icons, teammate portraits and a collapsible panel. Create loads a prefab and
 * calls Init, which measures icon spacing from the sample objects and hides them. StartGame must
 * run next, because it builds turnBattleInfo_ and the skill icon array that the event methods and
 * lookups read. Battle events then arrive through the BattlePerformer methods: Cast, Instance and
 * PlayBuff start an icon's tweens, OnEventFinish stops them, and MountBuff and UnmountBuff rebuild
 * the buff row from buffSet_. Skill levels for buffs come from this side's skills first, then from
 * the opposing performer's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BattleInfoPerformer : MonoBehaviour, BattlePerformer {
    public GameObject skillPreObj_;
    public GameObject buffPreObj_;

    // skill icon sample
    public GameObject skillSample1_;
    public GameObject skillSample2_;
    public GameObject skillSample3_;
    public GameObject buffSample1_;
    public GameObject buffSample2_;

    public Transform turnsText_;
    public GameObject turnObj_;

    public Transform hpText_;
    public UISlider hpProgress_;
    public UISlider delayHpProgress_;
    public float delaySpeed_;
    public float delayTime_;

    public UserInfoTransContent userInfo_;

    public PropBarAnimation btnAnimation_;

    public GameObject starPointObj;

    public Transform[] membersIcon_;
    public GameObject[] deadPlayersIcon_;

    [NonSerialized]
    const string SKILL_PREFIX = "skill";
    private SkillViewContent[] skillViewContents_;
    private SkillViewContent[] buffViewContents_;
    private HashSet<int> buffSet_ = new HashSet<int>();
    private float skillInterval_;
    private float skillIntervalY_;
    private float buffInterval_;

    private BattlePlayer battlePlayer_;
    private BattleInfo turnBattleInfo_;

    private int myTurnCount_;
    private bool isOpen_ = true;
    private bool isDefend_;

    private List<int> iconMaps_ = new List<int>();

    private float targetDelayProgress_ = 1f;
    private int curPlayerIndex_;

    [NonSerialized]
    const string PLAYER_NAME = "player";

    private SkillViewContent activeContent_;

    [NonSerialized]
    static Vector2 defend_ui_offset = new Vector2(-0.01f, -0.04f);

    /// <summary>
    /// Loads the attacker or defender prefab, takes its BattleInfoPerformer and initialises it; the
    /// caller must still call StartGame before sending battle events.
    /// </summary>
    public static BattleInfoPerformer Create(BattlePlayer battlePlayer, bool isDefend, JsonValue iconsJson) {
        GameObject obj = null;

        if (!isDefend)
            obj = Instantiate(Resources.Load("WarFare/BattleInfoPerformer")) as GameObject;
        else
            obj = Instantiate(Resources.Load("WarFare/BattleDefendInfoPerformer")) as GameObject;

        BattleInfoPerformer performer = obj.GetComponent<BattleInfoPerformer>();
        performer.Init(battlePlayer, isDefend, iconsJson);

        return performer;
    }

    public virtual void Init(BattlePlayer battlePlayer, bool isDefend, JsonValue iconsJson) {
        battlePlayer_ = battlePlayer;
        isDefend_ = isDefend;

        // Setting Transform.parent keeps the world transform, which changes the local scale, so
        // the prefab's local scale is saved first and put back afterwards.
        Vector3 orignScale = transform.localScale;
        transform.parent = UIManager.GetInstance().GetAnchor().transform;
        transform.localScale = orignScale;

        UIAnchor anchor = transform.GetComponent(typeof(UIAnchor)) as UIAnchor;

        // Defender panels are moved to the top right with a fixed offset; attacker panels keep the
        // anchor from the prefab.
        if (isDefend) {
            anchor.side = UIAnchor.Side.TopRight;
            anchor.relativeOffset = defend_ui_offset;
        }

        // Spacing is measured from the sample positions. If sample1 is at x=0 and sample2 at x=60,
        // each column steps 60; skillIntervalY_ is the row step from sample1 to sample3.
        skillInterval_ = skillSample2_.transform.localPosition.x - skillSample1_.transform.localPosition.x;
        skillIntervalY_ = skillSample3_.transform.localPosition.y - skillSample1_.transform.localPosition.y;

        buffInterval_ = buffSample2_.transform.localPosition.x - buffSample1_.transform.localPosition.x;

        // The samples only give positions and stay hidden, so only the icons built later are
        // shown.
        skillSample3_.SetActive(false);
        skillSample2_.SetActive(false);
        skillSample1_.SetActive(false);

        buffSample1_.SetActive(false);
        buffSample2_.SetActive(false);

        turnObj_.SetActive(false);

        Vector3 eulerAngles = transform.localEulerAngles;
        eulerAngles.x = 0;
        transform.localEulerAngles = eulerAngles;
        // The open or closed state is stored per side, using !isDefend_ as the key; StartBattle
        // and OnShowProp rely on this value.
        isOpen_ = SessionManager.GetInstance().IsBattleInfoOpen(!isDefend_);

        // Keeps the team's icon ids in order; StartGame fills the member slots from entries 1
        // onward, shifted by curPlayerIndex_.
        if (iconsJson != null && !iconsJson.IsNull())
            for (int i = 0; i < iconsJson.GetLength(); i++) {
                int iconId = iconsJson.Get(i).GetInt();
                iconMaps_.Add(iconId);
            }

        curPlayerIndex_ = 0;
    }

    // first hp should be hpMax
    public virtual void StartGame(JsonValue logShipJson) {
        turnBattleInfo_ = new BattleInfo();
        turnBattleInfo_.Init(logShipJson);
        SetHpProgress();

        // The delayed bar's target starts at the current ratio. Update snaps the bar up to its
        // target when it is below it, so it does not sweep at the start.
        targetDelayProgress_ = ((float)turnBattleInfo_.hp_) / turnBattleInfo_.hpMax_;

        BattleParams battleParams = BattleManager.GetInstance().GetBattleParams();

        // isEnemy is true only for the defender in story battles and selects the styling in user
        // info and member icons.
        bool isEnemy = battleParams.IsInStory() && isDefend_;

        if (battleParams.IsInStory()) {
            int nobility = logShipJson.Get("nobility").GetInt();
            // The star prefab is rebuilt every round, so the old children are cleared first and
            // stars do not pile up.
            if (nobility > 0 && isDefend_) {
                HTUtility.ClearChildren(starPointObj);
                GameObject startObj = Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(nobility))) as GameObject;
                NGUIUtility.SetParent(startObj, starPointObj);
            }
        }

        String name = logShipJson.Get("name").GetString();
        // In guide battles the name is a key. The literal "player" becomes the user's name and any
        // other value is looked up as text; the result is written back so that
        // PlayerAbilityInfo.Init reads it.
        if (battleParams.IsGuide()) {
            if (name.Equals(PLAYER_NAME))
                name = PlayerInfo.GetInstance().GetUserName();
            else
                name = LanguageManager.GetInstance().GetText(name);

            logShipJson.Add("name", name);
        }

        PlayerAbilityInfo playerAbilityInfo = new PlayerAbilityInfo();
        playerAbilityInfo.Init(logShipJson);

        if (battleParams.IsTreasure())
            playerAbilityInfo.SetName(LanguageManager.GetInstance().GetText(playerAbilityInfo.GetName()));

        userInfo_.CreateFromJson(playerAbilityInfo, isEnemy);

        //if first (curIndex)
        if (!battleParams.isFirstField_) {
            if (battleParams.isLastAttackWin_ == isDefend_)
                curPlayerIndex_++;
        }
        else {
            curPlayerIndex_ = 0;
        }


        JsonValue skills = logShipJson.Get("skills");

        // clear skill icon
        if (skillViewContents_ != null)
            foreach (SkillViewContent content in skillViewContents_)
                DestroyImmediate(content.object_);

        skillViewContents_ = new SkillViewContent[skills.GetLength()];
        // Three icons per row: icon i goes to column i%3 and row i/3. For example, i=4 gives
        // column 1 and row 1, at offsets (skillInterval_, skillIntervalY_) from sample1.
        int colNum = 6; // two row

        for (int i = 0; i < skills.GetLength(); i++) {
            int skillId = skills.Get(i).Get("id").GetInt();
            int level = skills.Get(i).Get("level").GetInt();

            // 3 per row
            skillViewContents_[i] = BuildSkillIcon(skillId, level, skillPreObj_, skillSample1_,
                skillInterval_ * (i % (colNum / 2)), skillIntervalY_ * (int)(i / (colNum / 2)), i);
        }

        // Buffs from the previous round are dropped. RefreshBuffs then destroys their icons and
        // leaves an empty buff array.
        buffSet_.Clear();
        RefreshBuffs();

        //show/hide dead members
        for (int i = 0; i < 2; ++i) {
            membersIcon_[i].gameObject.SetActive(false);
            deadPlayersIcon_[i].gameObject.SetActive(false);
        }

        for (int i = 1; i < iconMaps_.Count; ++i) {
            membersIcon_[i - 1].gameObject.SetActive(true);

            // Worked example with 3 icons and curPlayerIndex_=1: i=1 gives 2 ≤ 2, so iconMaps_[2]
            // is shown normally; i=2 gives 3 > 2, so iconMaps_[0] is shown gray with the dead
            // marker. Members already used wrap around and appear gray.
            if (curPlayerIndex_ + i > iconMaps_.Count - 1) {
                NameIconHelper.GetInstance().SetGrayIcon(iconMaps_[(curPlayerIndex_ + i) % iconMaps_.Count], membersIcon_[i - 1], isEnemy);

                deadPlayersIcon_[i - 1].SetActive(true);
            }
            else {
                NameIconHelper.GetInstance().SetNormalIcon(iconMaps_[(curPlayerIndex_ + i) % iconMaps_.Count], membersIcon_[i - 1], isEnemy);

                deadPlayersIcon_[i - 1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// PlayAnimation is the same call OnShowProp uses to close the panel, so a panel saved as
    /// closed collapses when the battle starts.
    /// </summary>
    public virtual void StartBattle() {
        if (!isOpen_)
            StartCoroutine(btnAnimation_.PlayAnimation());
    }

    public virtual void Destroy() {
        Destroy(gameObject);
    }

    public virtual void Cast(BattleEvent battleEvent) {
        // appear skill icon
        activeContent_ = GetSkillContent(battleEvent.GetSkill());

        if (activeContent_ != null) {
            SkillInfo skillInfo = SkillManager.GetInstance().GetSkillInfo(activeContent_.skillId_, activeContent_.level_);

            // A skill whose cast time is Attack counts as one of this side's turns.
            if (skillInfo.GetCastTime() == BattleSkillCastTime.Attack)
                AddTurnCount();

            SkillActive(activeContent_, true);
        }

        // An event with skill id 0 carries no skill but still counts as a turn.
        if (battleEvent.GetSkill() == 0)
            AddTurnCount();
    }

    /// <summary>
    /// Highlights the icon again without counting a turn.
    /// </summary>
    public virtual void Instance(BattleEvent battleEvent) {
        // appear skill icon again
        activeContent_ = GetSkillContent(battleEvent.GetSkill());

        if (activeContent_ != null)
            SkillActive(activeContent_, true);
    }

    public virtual void PlayBuff(BattleEvent battleEvent) {
        activeContent_ = GetBuffContent(battleEvent.GetSkill());

        if (activeContent_ != null)
            SkillActive(activeContent_, true);
    }

    public virtual void Die() {

    }

    /// <summary>
    /// buffSet_ is a HashSet, so mounting the same buff twice still shows one icon. Every change
    /// rebuilds the whole row.
    /// </summary>
    public virtual void MountBuff(BattleEvent battleEvent) {
        // add to buff panel
        buffSet_.Add(battleEvent.GetSkill());

        RefreshBuffs();
    }

    public virtual void UnmountBuff(BattleEvent battleEvent) {
        // Removing an id that is not mounted changes nothing, but the row is still rebuilt.
        buffSet_.Remove(battleEvent.GetSkill());
        RefreshBuffs();
    }

    public virtual void OnShowSkillInfo(GameObject skillInfoBtn) {
        if (battlePlayer_.IsFinish())
            return;

        string buttonName = skillInfoBtn.name;
        // BuildSkillIcon names each icon SKILL_PREFIX plus its index, and the last character is
        // read back as the index; for example, "skill4" gives 4.
        int contentIndex = int.Parse(buttonName.Substring(buttonName.Length - 1));

        SkillViewContent target = skillViewContents_[contentIndex];
        SkillInfo skillInfo = SkillManager.GetInstance().GetSkillInfo(target.skillId_, target.level_);

        SkillTipDetailController ctrl = SkillUtility.ShowSkill(skillInfo);
        // Closing the tip calls OnCloseSkill, which resumes the battle.
        ctrl.SetCloseCallback(CallableAdapter.Create(OnCloseSkill));
    }

    public virtual void OnShowBuffInfo(GameObject skillInfoBtn) {
        if (battlePlayer_.IsFinish())
            return;

        string buttonName = skillInfoBtn.name;
        // The skill id is parsed from the last 10 characters of the button name.
        int skillId = int.Parse(buttonName.Substring(buttonName.Length - 10));
        int level = 1;

        SkillViewContent target = FindSkillViewContent(skillId);

        //find status skill level or ability skill level
        if (target != null)
            level = target.level_;
        else {
            BattleInfoPerformer enemyPerformer = battlePlayer_.GetInfoPerformer(!isDefend_);

            if (enemyPerformer != null) {
                target = enemyPerformer.FindSkillViewContent(skillId);

                if (target != null)
                    level = target.level_;
                else
                    level = 1;
            }
            else
                level = 1;
        }

        SkillInfo skillInfo = SkillManager.GetInstance().GetSkillInfo(skillId, level);

        SkillTipDetailController ctrl = SkillUtility.ShowSkill(skillInfo);
    }

    public virtual void Pause(bool isPause) {
    }

    public virtual void OnCloseSkill() {
        battlePlayer_.OnPause(false);
    }

    /// <summary>
    /// Only the most recently activated icon is tracked. It has its tweens stopped and its alpha
    /// restored, then it is forgotten.
    /// </summary>
    public virtual void OnEventFinish() {
        // disappear skill icon
        if (activeContent_ != null)
            SkillActive(activeContent_, false);

        activeContent_ = null;
    }

    /// <summary>
    /// Always returns true, so this panel never holds back the next event.
    /// </summary>
    public virtual bool IsPerformFinish() {
        return true;
    }

    public virtual int GetHp() {
        return turnBattleInfo_.hp_;
    }

    public virtual int GetHpMax() {
        return turnBattleInfo_.hpMax_;
    }

    public virtual void UpdateHp(BattleEvent battleEvent) {
        // Worked example: hp 30 with hurt -50 gives -20, which is clamped to 0; hp 90/100 with +40
        // gives 130, which is clamped to 100.
        turnBattleInfo_.hp_ = turnBattleInfo_.hp_ + battleEvent.GetHpHurt(); // hurt is negative number
        turnBattleInfo_.hp_ = Mathf.Max(turnBattleInfo_.hp_, 0);// not less than 0
        turnBattleInfo_.hp_ = Mathf.Min(turnBattleInfo_.hp_, turnBattleInfo_.hpMax_);// not more than hpMax

        BattleInfoPerformer[] enemyInfoPerformers = battlePlayer_.GetEnemyInfoPerformers();

        // The main bar changes at once, and the delayed bar's target follows after delayTime_
        // seconds.
        SetHpProgress();

        StartCoroutine(AssignDelayHpProgress());
    }

    public virtual IEnumerator AssignDelayHpProgress() {
        // update my hp
        yield return new WaitForSeconds(delayTime_);

        // Only the target moves here; Update animates the bar toward it.
        targetDelayProgress_ = ((float)turnBattleInfo_.hp_) / turnBattleInfo_.hpMax_;
    }

    public virtual void Update() {
        // delay hp bar
        float delayProgress = delayHpProgress_.sliderValue;

        // When the target is higher, as after healing, the bar jumps to it. Otherwise it drains at
        // delaySpeed_ per second; for example, going from 0.8 to 0.5 at speed 0.5 takes 0.6 s.
        if (delayProgress <= targetDelayProgress_)
            delayHpProgress_.sliderValue = targetDelayProgress_;
        else {
            delayHpProgress_.sliderValue = delayProgress - delaySpeed_ * Time.deltaTime;
        }

        float _z = 0;

        Vector3 locals = transform.localPosition;
        // The panel's local z is forced to 0 every frame.
        transform.localPosition = locals = new Vector3(locals.x, locals.y, _z);
    }

    public virtual void OnShowProp() {
        // Clicks are ignored while an animation runs. Each toggle is saved to the session at once,
        // keyed by side like Init.
        if (btnAnimation_.IsFinish()) {
            if (isOpen_)
                StartCoroutine(btnAnimation_.PlayAnimation());
            else
                StartCoroutine(btnAnimation_.PlayRevertAnimation());

            isOpen_ = !isOpen_;
            SessionManager.GetInstance().SetBattleInfoOpen(!isDefend_, isOpen_);
            SessionManager.GetInstance().Save();
        }
    }

    // private method
    private void SetHpProgress() {
        float progressValue = ((float)turnBattleInfo_.hp_) / turnBattleInfo_.hpMax_;
        // A non-positive hp shows an empty bar; the label reads "hp/hpMax".
        hpProgress_.sliderValue = turnBattleInfo_.hp_ > 0 ? progressValue : 0;
        NGUIUtility.SetLabelText("" + turnBattleInfo_.hp_ + "/" + turnBattleInfo_.hpMax_, hpText_);
    }

    /// <summary>
    /// Builds both skill and buff icons. The offsets are truncated to int, and the object is
    /// renamed so that click handlers can read its index back.
    /// </summary>
    private SkillViewContent BuildSkillIcon(int skillId, int level, GameObject uiObj, GameObject sample, float offsetX, float offsetY, int index) {
        SkillViewContent se = new SkillViewContent();
        se.skillId_ = skillId;

        BattleSkillUIContent content = BattleSkillUIContent.Create(uiObj, sample, gameObject, (int)offsetX, (int)offsetY, skillId, level);
        se.object_ = content.gameObject;
        se.object_.name = SKILL_PREFIX + index;
        se.level_ = level;

        return se;
    }

    /// <summary>
    /// Enabling starts every tween in the icon's subtree. Disabling stops them and resets each
    /// widget on the icon's root UIPanel to full alpha, because a stopped tween can leave the icon
    /// faded.
    /// </summary>
    private void SkillActive(SkillViewContent skillViewContent, bool isEnable) {
        GameObject go = skillViewContent.object_;
        UITweener[] uiTweeners = null;

        // all tween
        uiTweeners = go.transform.GetComponentsInChildren<UITweener>();

        foreach (UITweener twe in uiTweeners)
            twe.enabled = isEnable;

        // restore alpha
        if (!isEnable) {
            UIPanel uiPanel = go.transform.GetComponent<UIPanel>();

            for (int i = 0; i < uiPanel.widgets.size; i++) {
                UIWidget widget = uiPanel.widgets[i];
                widget.alpha = 1;
            }
        }
    }

    private SkillViewContent GetSkillContent(int skillId) {
        return GetViewContent(skillId, skillViewContents_);
    }

    private SkillViewContent GetBuffContent(int skillId) {
        return GetViewContent(skillId, buffViewContents_);
    }

    /// <summary>
    /// A linear search that returns the first match, or null when the id is absent. The array must
    /// already be built.
    /// </summary>
    private SkillViewContent GetViewContent(int skillId, SkillViewContent[] contents) {
        for (int i = 0; i < contents.Length; i++) {
            if (contents[i].skillId_ == skillId)
                return contents[i];
        }

        return null;
    }

    private void AddTurnCount() {
        myTurnCount_++;
        NGUIUtility.SetLabelText(myTurnCount_.ToString(), turnsText_);
    }

    private void RefreshBuffs() {
        // clear buff icon
        if (buffViewContents_ != null)
            foreach (SkillViewContent content in buffViewContents_)
                Destroy(content.object_);

        int index = 0;
        buffViewContents_ = new SkillViewContent[buffSet_.Count];

        // show buff icons
        foreach (int buff in buffSet_) {
            // Buff 22 takes the higher of this side's and the opposing side's level. Other buffs
            // prefer this side's level.
            if (buff == 22) {
                // create sequentially
                buffViewContents_[index] = BuildSkillIcon(buff, GetSkillHighLevel(buff), buffPreObj_, buffSample1_,
                    buffInterval_ * index, 0, index++);
            }
            else
                buffViewContents_[index] = BuildSkillIcon(buff, GetSkillBuffLevel(buff), buffPreObj_, buffSample1_,
                    buffInterval_ * index, 0, index++);
        }
    }

    /// <summary>
    /// Public so the opposing performer can look up levels; it returns null before StartGame has
    /// built the icons.
    /// </summary>
    public virtual SkillViewContent FindSkillViewContent(int skillId) {
        if (skillViewContents_ == null)
            return null;

        foreach (SkillViewContent content in skillViewContents_) {
            if (content.skillId_ == skillId)
                return content;
        }

        return null;
    }

    /// <summary>
    /// Looks at this side first, then the opposing performer, and returns 1 when neither has the
    /// skill.
    /// </summary>
    private int GetSkillBuffLevel(int buff) {
        SkillViewContent content = FindSkillViewContent(buff);

        if (content != null)
            return content.level_;
        else {
            // get enemy content
            BattleInfoPerformer enemy = battlePlayer_.GetInfoPerformer(!isDefend_);

            if (enemy == null)
                return 1;

            content = enemy.FindSkillViewContent(buff);

            return content == null ? 1 : content.level_;
        }
    }

    private int GetSkillLevel(int buff) {
        SkillViewContent content = FindSkillViewContent(buff);

        if (content != null)
            return content.level_;
        else
            return 1;
    }

    private int GetEnemySkillLevel(int buff) {
        // get enemy content
        BattleInfoPerformer enemy = battlePlayer_.GetInfoPerformer(!isDefend_);

        if (enemy == null)
            return 1;

        SkillViewContent content = enemy.FindSkillViewContent(buff);

        return content == null ? 1 : content.level_;
    }

    /// <summary>
    /// Each side defaults to 1, so the result is at least 1.
    /// </summary>
    private int GetSkillHighLevel(int buff) {
        return Mathf.Max(GetSkillLevel(buff), GetEnemySkillLevel(buff));
    }

    [Serializable]
    public class SkillViewContent {
        public int skillId_;
        public GameObject object_;
        public int level_;
    }
}
