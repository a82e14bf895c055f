/*
 * Drives the on-screen performance of one battle ship: Create wires it onto an existing carrier
 * object, and battle events (cast, instance, buff play/mount/unmount, death) each start a
 * coroutine. Every event coroutine raises isActing_ while it runs, so callers poll IsPerformFinish
 * to learn when the ship is idle. Damage and healing are shown as floating tip prefabs and passed
 * to the player's info performer, whose HP ratio decides whether the broken-ship effect is shown.
 * Looping buff effects are kept per skill id so they can be removed on unmount. Clear and Destroy
 * release effects, tips and references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BattleShipPerformer : MonoBehaviour, BattlePerformer
{
    /// <summary>
    /// Enemy prefab path, picked over SHIP_PATH in Create when the ship is on the defending side.
    /// </summary>
    static string ENEMY_SHIP_PATH = "WarFare/EnemyPlayerShip";
    static string SHIP_PATH = "WarFare/PlayerShip";

    public GameObject preHpTipObj;
    public GameObject preMissTipObj;
    public GameObject preCritTipObj;
    public GameObject preBattleTipObj;
    public GameObject preShipBrokenObj;

    /// <summary>
    /// HP fraction below which the broken effect is shown, e.g. 50 of 100 HP gives 0.5, which is
    /// under 0.6.
    /// </summary>
    public float lowHpRate = 0.6f;
    /// <summary>
    /// Passed to TipController.Create for a defending ship; an attacking ship passes 0 instead.
    /// </summary>
    public float defendTipSize = 30;
    public Vector3 tipOffset = new Vector3(25, 70, 0);
    public Color normalTipColor = Color.white;
    public Color recoveryTipColor = Color.green;
    /// <summary>
    /// Seconds between the crit tip and the damage number that follows it.
    /// </summary>
    public float delayHpShow = 0.5f;
    /// <summary>
    /// Seconds from the start of death until the ship-die effect is spawned.
    /// </summary>
    public float delayDieEffectShow = 1.0f;

    /// <summary>
    /// True while an event coroutine runs; IsPerformFinish reports its inverse.
    /// </summary>
    private bool isActing_ = false;
    private GameObject tipObject_ = null;
    private GameObject brokenEffectObj_ = null;
    private bool isDefend_ = false;
    private ShipController shipController_ = null;
    /// <summary>
    /// Looping buff effects keyed by skill id; MountBuffEffectImpl adds at most one per skill.
    /// </summary>
    private Dictionary<int, EffectPlayer> buffLoopEffectorMap_ = new Dictionary<int, EffectPlayer>();
    private BattleShipAnimController animController_ = null;
    private BattlePlayer battlePlayer_ = null;
    /// <summary>
    /// Key used to fetch this ship's info performer from the battle player; Clear sets it to -1.
    /// </summary>
    private int id_ = 0;
    private TraceShip traceShip_ = null;
    private RouteInScene routeInScene_ = null;
    private GameObject shipSurf_;

    /// <summary>
    /// Instantiates nothing: the carrier must already hold TraceShip and BattleShipPerformer
    /// components. shipController_ and traceShip_ are set before Init because Init reads both.
    /// </summary>
    public static BattleShipPerformer Create(
        GameObject carrier, int id, BattlePlayer battlePlayer,
        RouteInScene routeInScene,  bool isDefend, JsonValue shipJson)
    {
        string preName = SHIP_PATH;
        if(isDefend)
            preName = ENEMY_SHIP_PATH;

        GameObject go = carrier;
        TraceShip ts = go.GetComponent<TraceShip>();
        BattleShipPerformer bsp = go.GetComponent<BattleShipPerformer>();
        
        Transform tr = ts.shipModel;
        ShipController sc = null;
        SuitInfo suitInfo = new SuitInfo();
        // Only the "ship" entry of the JSON is used to build the ship controller.
        suitInfo.Init(shipJson.Get("ship"));
        sc = SuitManager.GetInstance().BuildBattleShipController(suitInfo);
        
        bsp.shipController_ = sc;
        bsp.traceShip_ = ts;
        // The second argument is true when this side won the last attack or this is the first
        // field.
        bsp.traceShip_.ReplaceShip(sc, bsp.IsWinForMe() || BattleManager.GetInstance().IsFirstField());
        bsp.Init(id, battlePlayer, routeInScene, isDefend, shipJson);
        
        return bsp; 
    }

    // 初始化Player
    private bool Init(int id, BattlePlayer battlePlayer, RouteInScene routeInScene, 
        bool isDefend, JsonValue shipJson)
    {
        this.battlePlayer_ = battlePlayer;
        this.isDefend_ = isDefend;
        this.id_ = id;
        //初始化动画控制
        this.animController_ = BattleShipAnimController.Create(this);
        //初始化TipObj
        this.tipObject_ = TipController.Create(preBattleTipObj, 
            gameObject, tipOffset, string.Empty, !isDefend_? 0 : this.defendTipSize);
        // The skill-name tip starts hidden; SetTipText only changes its label.
        this.tipObject_.gameObject.SetActive(false);

        this.shipSurf_ = HTUtility.BuildPrefab(BattleManager.GetInstance().GetTrailEffect(),transform);

        this.routeInScene_ = routeInScene;
        // Three cases: on the first field the ship gets its looping route; a ship that did not win
        // the last attack plays its arrival animation with a temporary surf target; a winner on a
        // later field keeps its place.
        if (BattleManager.GetInstance().IsFirstField())
        {
            this.InitRoute();
        }
        else if(!this.IsWinForMe())
        {
            // The returned animation length is how long the temporary surf setup lasts.
            float length = this.animController_.ShipCome();
            GameObject shipSurfReplace = HTUtility.BuildPrefab(BattleManager.GetInstance().preShipSurfReplace,this.shipController_.transform);
            // The trail surf follows the replacement object through SeaBehavior until
            // DelayShipSurfRevert removes both.
            SeaBehavior followBehavior = shipSurf_.AddComponent<SeaBehavior>();
            followBehavior.targetTr = shipSurfReplace.transform;  
            this.StartCoroutine(this.DelayShipSurfRevert(length,shipSurfReplace));
        }
        // Tracing resumes in every case once setup is done.
        this.traceShip_.SetPause(false);
        return true;
    }
    
    /// <summary>
    /// Saves the trail's local pose, moves it to x = 4 for the arrival, then after length seconds
    /// removes the follower and replacement and restores the saved pose.
    /// </summary>
    IEnumerator DelayShipSurfRevert(float length,GameObject shipSurfReplace)
    {
        Vector3 pos = shipSurf_.transform.localPosition;
        Quaternion rot = shipSurf_.transform.localRotation;

        shipSurf_.transform.localPosition = shipSurf_.transform.localPosition = new Vector3(4,shipSurf_.transform.localPosition.y,shipSurf_.transform.localPosition.z);
        yield return new WaitForSeconds(length);
        SeaBehavior followBehavior = shipSurf_.GetComponent<SeaBehavior>();
        Destroy(followBehavior);
        Destroy(shipSurfReplace);
        shipSurf_.transform.localPosition = pos;
        shipSurf_.transform.localRotation = rot;
    }

    // 初始化轨迹
    void InitRoute()
    {
        // Copies the route and appends its first point again so the path closes into a loop: A, B,
        // C becomes A, B, C, A. Needs at least one point because points[0] is read.
        List<Vector3> points = new List<Vector3>();
        Vector3 startPoint = routeInScene_.points[0];
        for(var i = 0; i < routeInScene_.points.Count; ++i)
        {
            Vector3 point = routeInScene_.points[i];
            points.Add(point);
        }
        points.Add(startPoint);
        this.traceShip_.InitRoute(points);
    }

    /// <summary>
    /// Destroys the game objects carrying EffectPlayer components on this node and below it.
    /// </summary>
    public void ClearEffects()
    {
        // clear the effect attached on selfnode
        EffectPlayer[] effects = transform.GetComponents<EffectPlayer>();
        foreach(var effect in effects)
        {
            Destroy(effect.gameObject);
        }
        
        // clear the effect attached on child nodes
        effects = transform.GetComponentsInChildren<EffectPlayer>();
        foreach(var effect in effects)
        {
            Destroy(effect.gameObject);
        }
        
        // Entries are dropped because the objects they point to were just destroyed.
        buffLoopEffectorMap_.Clear();
    }

    /// <summary>
    /// Releases effects, tips and the broken effect and drops references; the ship must not receive
    /// events afterwards.
    /// </summary>
    public void Clear()
    {
        ClearEffects();
        if(tipObject_ != null)
            Destroy(tipObject_);
        tipObject_ = null;
        if(brokenEffectObj_ != null)
            Destroy(brokenEffectObj_);
        brokenEffectObj_ = null;
        buffLoopEffectorMap_ = new Dictionary<int, EffectPlayer>();
        if(animController_ != null)
        {
            Destroy(animController_);
            animController_ = null;
        }
        battlePlayer_ = null;
        id_ = -1;
        traceShip_ = null;
    }

    public void Cast(BattleEvent battleEvent)
    {
        StartCoroutine(CastImpl(battleEvent));
    }

    public void StartBattle()
    {
        traceShip_.StartBattle();
    }

    public void Instance(BattleEvent battleEvent)
    {
        StartCoroutine(InstanceImpl(battleEvent));
    }

    /// <summary>
    /// Applies an event's result at once, with no animation; isActing_ is raised and lowered in the
    /// same frame.
    /// </summary>
    IEnumerator InstanceImpl(BattleEvent battleEvent)
    {
        isActing_ = true;
        CastAttackUpdate(battleEvent);

        UpdateHp(battleEvent);

        isActing_ = false;
        yield break;
    }

    public void PlayBuff(BattleEvent battleEvent)
    {
        StartCoroutine(PlayBuffImpl(battleEvent));
    }
    
    /// <summary>
    /// Waits for the one-shot buff-play effect, if configured, before showing tips and updating HP.
    /// </summary>
    public IEnumerator PlayBuffImpl(BattleEvent battleEvent)
    {
        isActing_ = true;
        int skillId = battleEvent.GetSkill();
        EffectConfig effectConfig = SkillEffectFactory.GetInstance().GetSkillEffect(skillId, 
            battlePlayer_.IsFast());

        // Play buff effect attached on the hero
        if (!effectConfig.buffPlay_.IsNull())
            yield return StartCoroutine(PlayOnceEffect(effectConfig.buffPlay_, 0));

        CastAttackUpdate(battleEvent);

        UpdateHp(battleEvent);

        isActing_ = false;
    }

    public void Die()
    {
        StartCoroutine(DieImpl());
    }
    
    /// <summary>
    /// Both branches start the die effect, the fail animation and the camera animation, but they
    /// wait on different ones: before the last game the camera animation, in the last game the
    /// ship's fail animation.
    /// </summary>
    public IEnumerator DieImpl()
    {
        isActing_ = true;
        ClearEffects();
        // The trail is removed immediately and nulled so Destroy later skips it.
        GameObject.DestroyImmediate(shipSurf_);
        shipSurf_ = null;
        if(!BattleManager.GetInstance().IsLastGame())
        {
            StartCoroutine(DelayDieEffect(shipController_.transform));
            StartCoroutine(animController_.GameFail());
            yield return StartCoroutine(BattleManager.GetInstance().PlayDieCameraAnim(
                isDefend_));
            isActing_ = false;
            yield break;
        }
        StartCoroutine(DelayDieEffect(shipController_.transform));
        StartCoroutine(BattleManager.GetInstance().PlayDieCameraAnim(isDefend_));
        yield return StartCoroutine(animController_.GameFail());
        isActing_ = false;
    }
    
    /// <summary>
    /// Spawns the die effect under this node, moved on x to the ship model's local x and keeping
    /// the prefab's y and z.
    /// </summary>
    public IEnumerator DelayDieEffect(Transform shipTrans)
    {
        yield return new WaitForSeconds(delayDieEffectShow);
        GameObject shipDieObj = HTUtility.BuildPrefab( BattleManager.GetInstance().GetShipDieEffect(), transform );
        var shipDiePos = shipDieObj.transform.localPosition;
        shipDiePos.x = shipTrans.localPosition.x;
        shipDieObj.transform.localPosition = shipDiePos;
    }
    
    public void MountBuff(BattleEvent battleEvent)
    {
        StartCoroutine(MountBuffEffectImpl(battleEvent));
    }

    public void UnmountBuff(BattleEvent battleEvent)
    {
        StartCoroutine(UnmountBuffEffectImpl(battleEvent));
    }

    /// <summary>
    /// Pausing must come before Clear, which nulls traceShip_.
    /// </summary>
    public void Destroy()
    {
        traceShip_.SetPause(true);
        if(shipSurf_ != null)
            DestroyImmediate(shipSurf_);
        Clear();
    }

    /// <summary>
    /// A second mount of the same skill plays the one-shot effect again but keeps the first loop
    /// effect.
    /// </summary>
    IEnumerator MountBuffEffectImpl(BattleEvent battleEvent)
    {
        isActing_ = true;
        int skillId = battleEvent.GetSkill();
        EffectConfig effectConfig = SkillEffectFactory.GetInstance().GetSkillEffect(skillId, 
            battlePlayer_.IsFast());

        // Play buff_ effect attaced on the hero
        if (!effectConfig.buffMount_.IsNull())
            yield return StartCoroutine(PlayOnceEffect(effectConfig.buffMount_, 0));
        //Attach Loop Effect
        if (effectConfig.preBuffLoop_ != null && !buffLoopEffectorMap_.ContainsKey(skillId))
        {
            EffectPlayer loopEffector = PlayLoopEffect(effectConfig.preBuffLoop_);
            this.buffLoopEffectorMap_.Add(skillId, loopEffector);
        }

        CastAttackUpdate(battleEvent);

        UpdateHp(battleEvent);

        isActing_ = false;
    }

    /// <summary>
    /// The unmount one-shot waits 1 unit of delay scaled by the replay speed; a skill with no
    /// stored loop effect only updates tips and HP.
    /// </summary>
    IEnumerator UnmountBuffEffectImpl(BattleEvent battleEvent)
    {
        isActing_ = true;
        int skillId = battleEvent.GetSkill();
        EffectConfig effectConfig = SkillEffectFactory.GetInstance().GetSkillEffect(skillId,
                                                                                    battlePlayer_.IsFast());

        // Play buff_ effect attaced on the hero
        if (!effectConfig.buffUnmount_.IsNull())
            yield return StartCoroutine(PlayOnceEffect(effectConfig.buffUnmount_, 1));
        EffectPlayer loopEffector = null;
        if(this.buffLoopEffectorMap_.TryGetValue(skillId, out loopEffector))
        {
            Destroy(loopEffector.gameObject);
            Destroy(loopEffector);
            this.buffLoopEffectorMap_.Remove(skillId);
        }

        CastAttackUpdate(battleEvent);

        UpdateHp(battleEvent);

        isActing_ = false;
    }
    
    // play an effect and end
    public IEnumerator PlayOnceEffect(EffectStageContent config, float delayTime)
    {
        // The delay is multiplied by BattleManager's replay speed ratio for this player's fast
        // mode, then the coroutine waits for the effect to finish.
        yield return new WaitForSeconds(delayTime * BattleManager.GetInstance().GetReplaySpeedRatio(battlePlayer_.IsFast()));
        EffectPlayer effector = EffectPlayer.Create(config, gameObject, this,null);
        yield return StartCoroutine(effector.PlayEnd());
    }

    public EffectPlayer PlayLoopEffect(GameObject preBuffLoop)
    {
        return EffectPlayer.CreateLoopEffect(preBuffLoop, gameObject);
    }
    
    public bool IsPerformFinish()
    {
        return !this.isActing_;
    }

    /// <summary>
    /// Empties the skill-name tip label at the end of an event.
    /// </summary>
    public void OnEventFinish()
    {
        NGUIUtility.SetLabelText(string.Empty, this.tipObject_.transform);
    }

    /// <summary>
    /// Shows the skill name, plays a magic or shot controller toward the target, then applies the
    /// result to the target and holds the tip for a moment.
    /// </summary>
    public IEnumerator CastImpl(BattleEvent battleEvent)
    {
        SkillInfo skillInfo = SkillManager.GetInstance().GetSkillInfo(
                battleEvent.GetSkill(), 1);
        // With no skill info, id 0 shows the normal-attack text and any other id shows its raw
        // form, e.g. 12 gives "skill12".
        if (skillInfo == null)
        {
            if(battleEvent.GetSkill() == 0)
                SetTipText(
                    LanguageManager.GetInstance().GetText(
                    "skill_normal_attack_name"));
            else
                SetTipText("skill" + battleEvent.GetSkill());
        }
        else
            SetTipText(LanguageManager.GetInstance().GetText(
            skillInfo.GetName()));

        // The target may be this ship itself.
        BattleShipPerformer targetShip = 
            (BattleShipPerformer)battlePlayer_.
                GetShipPerformer(battleEvent.GetTarget());
        EffectConfig effectConfig = SkillEffectFactory.GetInstance().
                GetSkillEffect(
            battleEvent.GetSkill(), battlePlayer_.IsFast());

        SkillEffectController skillEffectController = null;

        isActing_ = true;

        // Buff must be air magic.
        if (effectConfig.type_ == BattleEffectType.magic)
        {
            MagicController magicControl = gameObject.AddComponent<MagicController>();
            magicControl.Init(this, targetShip, effectConfig);
            skillEffectController = magicControl;
        }
        // A shot is used only when no magic controller was made and the target is another ship; a
        // non-magic self-targeted event skips animation and applies its result directly.
        if (skillEffectController == null && targetShip != this)
        {
            ShotController shotControl = gameObject.AddComponent<ShotController>();
            shotControl.Init(this, targetShip, effectConfig);
            shotControl.SetDodge(battleEvent.IsDodge());
            skillEffectController = shotControl;
            
            this.animController_.Attack();
        }

        if (skillEffectController != null)
        {
            // Prepare must finish before StartPlay; the controller component is removed
            // afterwards.
            yield return StartCoroutine(skillEffectController.Prepare());
            yield return StartCoroutine(skillEffectController.StartPlay());
            Destroy(skillEffectController);
        }

        // The event's damage and HP change are applied to the target, not to the caster.
        targetShip.CastAttackUpdate(battleEvent);

        targetShip.UpdateHp(battleEvent);
        // Holds the tip for one second scaled by the replay speed ratio.
        yield return new WaitForSeconds(1.0f * BattleManager.GetInstance().GetReplaySpeedRatio(battlePlayer_.IsFast()));
        SetTipText(string.Empty);
        isActing_ = false;
    }

    void UpdateHp(BattleEvent battleEvent)
    {
        var infoPerformer = this.battlePlayer_.
                GetInfoPerformer(id_);
        // With no info performer, neither HP nor the broken effect is updated.
        if (infoPerformer == null)
        {
            return;
        }
        infoPerformer.UpdateHp(battleEvent);
        this.TestBroken(infoPerformer);
    }

    void TestBroken(BattleInfoPerformer infoPerformer)
    {
        // Floats avoid integer division: 30 of 100 HP gives 0.3, below 0.6, so the broken effect
        // is built once on the ship model; healing back to 0.6 or more removes it.
        float rate = 1.0f * infoPerformer.GetHp() / (1.0f * infoPerformer.GetHpMax());
        if (rate >= lowHpRate)
        {
            if (this.brokenEffectObj_ != null)
            {
                Destroy(this.brokenEffectObj_);
                this.brokenEffectObj_ = null;
            }
            return;
        }
        if (this.brokenEffectObj_ == null && this.preShipBrokenObj != null)
            this.brokenEffectObj_ = HTUtility.BuildPrefab(this.preShipBrokenObj, GetRealShip());
    }

    // get the forts of the ship
    public GameObject[] GetForts()
    {
        // Defending ships fire from their right cannons, others from their left.
        return isDefend_? this.shipController_.rightCannonObjs_ : this.shipController_.leftCannonObjs_;
    }

    public GameObject GenHpText(string tipText, Color color)
    {
        var hpTipObj = TipController.Create(this.preHpTipObj, 
            gameObject, tipOffset, tipText, 
            !isDefend_? 0 : this.defendTipSize);
        NGUIUtility.SetWidgetColor(color, hpTipObj.transform);
        return null;
    }

    public void SetTipText(string tipText)
    {
        NGUIUtility.SetLabelText(tipText, this.tipObject_.transform);
    }

    /// <summary>
    /// A dodge shows only the miss tip. Otherwise GetHpHurt is negated: -120 gives 120, shown as
    /// damage (after a crit tip, screen shock and delayHpShow if critical); 50 gives -50, shown as
    /// "50" in the recovery color; 0 shows nothing.
    /// </summary>
    public void CastAttackUpdate(BattleEvent battleEvent)
    {
        if (battleEvent.IsDodge())
        {
            HTUtility.BuildPrefab
                (this.preMissTipObj, transform);
            return;
        }
        int hurtValue = -battleEvent.GetHpHurt();
        if (hurtValue > 0)
        {
            if (battleEvent.IsCrit())
            {
                var tipGO = HTUtility.BuildPrefab(
                    this.preCritTipObj, transform);
                // The crit sprite is refreshed through LanguageManager after it is built.
                LanguageManager.GetInstance().RefreshSprite(
                    tipGO.GetComponent<UISprite>());

                BattleManager.GetInstance().PlayCritShock();
                StartCoroutine(DelayGenHpText(hurtValue));
            }
            else
                GenHpText(hurtValue.ToString(), normalTipColor);
        }
        else if (hurtValue < 0)
        {
            GenHpText((-hurtValue).ToString(), recoveryTipColor);
        }
    }

    public IEnumerator DelayGenHpText(int hurtValue)
    {
        yield return new WaitForSeconds(delayHpShow);
        GenHpText(hurtValue.ToString(), normalTipColor);
    }

    public void Pause(bool isPause)
    {
        traceShip_.SetPause(isPause);
    }

    public Transform GetRealShip()
    {
        return this.shipController_.transform;
    }

    public Transform GetTransform()
    {
        return transform;
    }

    public Vector3 GetVelocity()
    {
        return this.traceShip_.GetVelocity();
    }
    
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    public bool IsDefend()
    {
        return this.isDefend_;
    }

    public BattleShipAnimController GetAnimController()
    {
        return this.animController_;
    }

    /// <summary>
    /// When the battle parameters set isRevert_, the logical side is the opposite of isDefend_.
    /// </summary>
    bool IsLogicDefend()
    {
        return BattleManager.GetInstance().GetBattleParams().isRevert_?
            !this.isDefend_ : this.isDefend_;
    }

    /// <summary>
    /// Starts from whether the last attack won and flips it for the logical defender, e.g. a won
    /// attack gives false for that side.
    /// </summary>
    bool IsWinForMe()
    {
        bool isSelfFirst = BattleManager.GetInstance().IsLastAttackWin();
        if (IsLogicDefend())
            isSelfFirst = !isSelfFirst;
        return isSelfFirst;
    }
}
