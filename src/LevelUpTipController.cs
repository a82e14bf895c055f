/*
 * Shows a level-up dialog that compares each attribute before and after, with an optional new
 * skill, and returns control to MessageManager when closed. Create instantiates the prefab and
 * runs Init, which starts an endless rotation on the title shine, fills five attribute rows
 * through SetItem, toggles the ship tag and skill section, and plays the win sound. OnShowSkill
 * later uses the skill id kept in currentSkillId_. OnClose asks MessageManager for the next queued
 * dialog before ending this one.
 */
using System;
using Boo.Lang.Runtime;
using Holoville.HOTween;
using UnityEngine;

[System.Serializable]
public class LevelUpTipController : UIRootComponent
{
    const string GUI_PATH = "GUI/Message/LevelUpTipPanel";
    const string LABEL_FORMAT = "{0}:";
    const string LABEL_NAME = "Label";
    const string VALUE1_NAME = "Value1";
    const string VALUE2_NAME = "Value2";
    public Transform titleShineTrans;
    public Transform closeLabelTrans;
    public Transform[] itemsTrans;
    public GameObject shipTagObj;
    public GameObject skillContentObj;
    public Transform skillLabelTrans;
    public Transform skillTrans;
    private int currentSkillId_;
    
    public static LevelUpTipController Create(MsgInfo msg)
    {
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
        LevelUpTipController tip = (LevelUpTipController)go.GetComponent(typeof(LevelUpTipController));
        tip.Init(msg);
        
        return tip;
    }

    public virtual void Init(MsgInfo msg)
    {
        JsonValue json = msg.GetData();
        // HOTween.From starts the shine at 720 degrees on z and turns it back to its current
        // rotation over 8 seconds at constant speed. It restarts with no end because of the -1
        // loop count.
        HOTween.From(titleShineTrans, 8, new TweenParms()
            .Prop("rotation", new Vector3(0, 0, 720))
            .Ease(EaseType.Linear)
            .Loops(-1, LoopType.Restart)).Play();
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_enter"), closeLabelTrans);

        // itemsTrans must hold at least five rows, in the order hp, attack, armor, motion,
        // physical power. Each JSON pair is the value before (…1) and after (…2); for example hp1
        // 100 and hp2 200 show 100 and 200.
        SetItem(LanguageManager.GetInstance().GetText("user_attr_hp"),
                json.Get("hp1").GetInt(), json.Get("hp2").GetInt(), itemsTrans[0]);
        SetItem(LanguageManager.GetInstance().GetText("user_attr_attack"),
                json.Get("attack1").GetInt(), json.Get("attack2").GetInt(), itemsTrans[1]);
        SetItem(LanguageManager.GetInstance().GetText("user_attr_armor"),
                json.Get("armor1").GetInt(), json.Get("armor2").GetInt(), itemsTrans[2]);
        SetItem(LanguageManager.GetInstance().GetText("user_attr_motion"),
                json.Get("motion1").GetInt(), json.Get("motion2").GetInt(), itemsTrans[3]);
        SetItem(LanguageManager.GetInstance().GetText("user_attr_physical_power"),
                json.Get("pp1").GetInt(), json.Get("pp2").GetInt(), itemsTrans[4]);

        NGUITools.SetActive(shipTagObj, json.Get("isOpenCabinGroup").GetBoolean());

        currentSkillId_ = json.Get("newSkill").GetInt();
        // A skill id of zero or less hides the whole skill section instead of leaving an empty
        // slot.
        if (currentSkillId_ > 0)
        {
            NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,
                LanguageManager.GetInstance().GetText("dialog_label_get_new_skill")),
                skillLabelTrans);
            NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(currentSkillId_), skillTrans);
        }
        else
            NGUITools.SetActive(skillContentObj, false);
            
        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Win);
    }
    
    public virtual void OnShowSkill(GameObject target)
    {
        // Taps are ignored when no skill was granted.
        if (currentSkillId_ <= 0) return;
        
        SkillUtility.ShowSkill(currentSkillId_);
    }

    public virtual void OnClose(GameObject target)
    {
        MessageManager.GetInstance().ShowDialogMsg();
        if (UIManager.GetInstance().GetUICount() > 2)
            EndWithMask();
        else
            End();
    }

    /// <summary>
    /// Each row needs children named Label, Value1 and Value2. The label text gets a trailing
    /// colon, so a text T is shown as "T:".
    /// </summary>
    private void SetItem(string label, int val1, int val2, Transform item)
    {
        Transform labelTrans = item.FindChild(LABEL_NAME);
        Transform value1Trans = item.FindChild(VALUE1_NAME);
        Transform value2Trans = item.FindChild(VALUE2_NAME);
        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, label), labelTrans);
        NGUIUtility.SetLabelText(val1.ToString(), value1Trans);
        NGUIUtility.SetLabelText(val2.ToString(), value2Trans);
    }
}
