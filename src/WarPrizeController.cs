/*
 * Shows the post-battle result panel. Create loads and instantiates the prefab, then Init stores
 * the win flag, reward and quick-battle flag before InitGUI reads them to set button texts, fill
 * up to two value rows and up to six item slots, and pick the win or lose visuals and sound. Init
 * then sets the finish callback to return to the ship scene, so SetFinishCallback only takes
 * effect if it is called after Init. OnClose ends the panel and runs that callback unless this is
 * a quick battle; OnReplay asks BattleManager to replay and then ends the panel.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Holoville.HOTween;
using UnityScript.Lang;

[System.Serializable]
public class WarPrizeController : UIRootComponent
{
    /// <summary>
    /// Create casts the component from this prefab, so the prefab must carry a WarPrizeController,
    /// or Init is called on null.
    /// </summary>
    [NonSerialized] private const string GUI_PATH = "GUI/Warfare/WarPrizePanel";
    /// <summary>
    /// AddLabel and AddRewardSlot index contentObjs and slotObjs by counters bounded only by
    /// MAX_LABEL and MAX_SLOT. These constants must not exceed the assigned array lengths.
    /// </summary>
    [NonSerialized] private const int MAX_SLOT = 6;
    [NonSerialized] private const int MAX_LABEL = 2;
    /// <summary>
    /// For example, a label text of "Coin" is written as "Coin:".
    /// </summary>
    [NonSerialized] private const string LABEL_FORMAT = "{0}:";
    [NonSerialized] private const string LABEL_NAME = "Label";
    [NonSerialized] private const string VALUE_NAME = "Value";
    public GameObject winBgObj;
    public Transform shineTrans;
    public GameObject winContentObj;
    public Transform winContentLabelTrans;
    public GameObject[] contentObjs = new GameObject[2];
    public Transform contentSecPointTrans;
    public GameObject failBgObj;
    public GameObject tipContentObj;
    public Transform tipALabelTrans;
    public Transform tipBLabelTrans;
    public Transform tipCLabelTrans;
    public Transform tipDLabelTrans;
    public Transform replayButtonTrans;
    public Transform closeButtonTrans;
    public GameObject rewardObj;
    public GameObject[] slotObjs = new GameObject[6];
    /// <summary>
    /// Next free row and slot. Nothing resets them, so repeated Init calls on one instance continue
    /// from the previous counts.
    /// </summary>
    private int currentLabelIndex_ = 0;
    private int currentSloatIndex_ = 0;
    private bool isWin_ = false;
    private RewardInfo reward_ = null;
    private bool isQuickBattle_ = false;
    private ICallable finishCallback_ = null;

    /// <summary>
    /// Same as the three-argument overload with isQuickBattle false.
    /// </summary>
    public static WarPrizeController Create(bool isWin, RewardInfo reward)
    {
        return Create(isWin, reward, false);
    }

    public static WarPrizeController Create(bool isWin, RewardInfo reward, bool isQuickBattle)
    {
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
        WarPrizeController controller = (WarPrizeController)go.GetComponent(typeof(WarPrizeController));
        controller.Init(isWin, reward, isQuickBattle);
        return controller;
    }

    /// <summary>
    /// The fields must be set before InitGUI, which reads all three.
    /// </summary>
    public virtual void Init(bool isWin, RewardInfo reward, bool isQuickBattle)
    {
        WarPrizeController _this = this;
        isWin_ = isWin;
        reward_ = reward;
        isQuickBattle_ = isQuickBattle;
        _this.InitGUI();
        // This runs after InitGUI and replaces any callback set earlier, so SetFinishCallback must
        // follow Init.
        finishCallback_ = new ActionCallable(BackToShipScene);
    }

    public virtual void SetFinishCallback(ICallable finishCallback)
    {
        finishCallback_ = finishCallback;
    }

    /// <summary>
    /// reward_ is dereferenced without a null check, so Init must receive a non-null reward.
    /// </summary>
    private void InitGUI()
    {
        WarPrizeController _this = this;
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_replay"), replayButtonTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_back"), closeButtonTrans);

        if (isQuickBattle_)
        {
            // Quick battle hides the replay button's parent and moves the close button's parent to
            // x = 0, which centres it horizontally.
            NGUITools.SetActive(replayButtonTrans.parent.gameObject, false);
            int adjustX = 0;
            Vector3 position = closeButtonTrans.parent.transform.localPosition;
            position.x = adjustX;
            closeButtonTrans.parent.transform.localPosition = position;
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_replay"), replayButtonTrans);
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonTrans);
        }
        else
        {
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_replay"), replayButtonTrans);
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_back"), closeButtonTrans);
        }

        // Set only when coin, exp or repute is above zero; a zero or negative amount adds no row.
        bool hasReward = false;

        // Rows fill in the order coin, exp, repute. With MAX_LABEL at 2, a reward of coin 50, exp
        // 20 and repute 5 fills rows 0 and 1, and the repute call finds index 2 at or above 2, so
        // it only logs.
        if (reward_.GetCoin() > 0)
        {
            _this.AddLabel(LanguageManager.GetInstance().GetText("dialog_label_get_coin"), reward_.GetCoin(), ColorsFactory.GetInstance().warPrizeColorCoin);
            hasReward = true;
        }

        if (reward_.GetExp() > 0)
        {
            _this.AddLabel(LanguageManager.GetInstance().GetText("dialog_label_get_exp"), reward_.GetExp(), ColorsFactory.GetInstance().warPrizeColorExp);
            hasReward = true;
        }

        if (reward_.GetRepute() > 0)
        {
            _this.AddLabel(LanguageManager.GetInstance().GetText("dialog_label_get_repute"), reward_.GetRepute(), ColorsFactory.GetInstance().warPrizeColorRepute);
            hasReward = true;
        }

        // This may be hidden here and switched back on at the end with a plain win or fail notice.
        NGUITools.SetActive(winContentObj, hasReward);

        if (reward_.HasExtraItems())
        {
            NGUITools.SetActive(rewardObj, true);

            if (reward_.HasExtraItems())
            {
                // Items are enumerated through the Boo runtime and coerced to KnapsackItem. Any
                // item past the sixth slot is logged and skipped.
                var enumerator = UnityRuntimeServices.GetEnumerator(reward_.GetItems());

                while (enumerator.MoveNext())
                {
                    KnapsackItem k = (KnapsackItem)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(KnapsackItem));
                    _this.AddRewardSlot(k);
                    UnityRuntimeServices.Update(enumerator, k);
                }
            }
        }
        else
        {
            NGUITools.SetActive(rewardObj, false);
            // With no items, the value rows move to the secondary anchor point.
            winContentObj.transform.localPosition = contentSecPointTrans.localPosition;
        }

        if (isWin_)
        {
            AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Win);
            NGUITools.SetActive(winBgObj, true);
            // HOTween.From tweens from a z rotation of 720 degrees back to the current rotation
            // over 8 seconds, linearly, with -1 meaning it loops forever.
            Holoville.HOTween.HOTween.From(shineTrans, 8f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 720f)).Ease(EaseType.Linear).Loops(-1, LoopType.Restart)).Play();
            NGUITools.SetActive(failBgObj, false);
            NGUITools.SetActive(tipContentObj, false);
        }
        else
        {
            AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Lose);
            NGUITools.SetActive(winBgObj, false);
            NGUITools.SetActive(failBgObj, true);
            NGUITools.SetActive(tipContentObj, true);
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_war_tip_a_notify"), tipALabelTrans);
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_war_tip_b_notify"), tipBLabelTrans);
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_war_tip_c_notify"), tipCLabelTrans);
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_war_tip_d_notify"), tipDLabelTrans);
        }

        // When no value row was added, the same content area shows a win or fail notice instead,
        // so the panel never appears empty.
        if (!hasReward)
        {
            NGUIUtility.SetLabelText(isWin_ ? LanguageManager.GetInstance().GetText("dialog_war_win_notify") : LanguageManager.GetInstance().GetText("dialog_war_failed_notify"), winContentLabelTrans);
            NGUITools.SetActive(winContentObj, true);
        }
    }

    /// <summary>
    /// End runs first; in quick battle mode the finish callback is never invoked, even one set
    /// through SetFinishCallback.
    /// </summary>
    public virtual void OnClose(GameObject target)
    {
        End();

        if (!isQuickBattle_)
        {
            finishCallback_.Call(new object[0]);
        }
    }

    /// <summary>
    /// Replay skips the finish callback, so the default return to the ship scene does not happen.
    /// </summary>
    public virtual void OnReplay(GameObject target)
    {
        BattleManager.GetInstance().ReplayAgain();
        End();
    }

    private void BackToShipScene()
    {
        GameManager.GetInstance().SceneToShipOutSide();
    }

    /// <summary>
    /// Writes "label:" to the Label child of the current row, and the value to its Value child in
    /// the given colour, then advances the row counter.
    /// </summary>
    private void AddLabel(string label, int val, Color color)
    {
        if (currentLabelIndex_ >= MAX_LABEL)
        {
            Debug.Log("[WarPrizeController] out of range label slot");
        }
        else
        {
            Transform valueTransform = contentObjs[currentLabelIndex_].transform.FindChild(VALUE_NAME);
            Transform labelTransform = contentObjs[currentLabelIndex_].transform.FindChild(LABEL_NAME);
            NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, label), labelTransform);
            NGUIUtility.SetLabelText(val.ToString(), valueTransform);
            NGUIUtility.SetLabelColor(color, valueTransform);
            currentLabelIndex_++;
        }
    }

    /// <summary>
    /// Each item gets its own StoryRewardController parented under the next free slot object.
    /// </summary>
    private void AddRewardSlot(KnapsackItem k)
    {
        if (currentSloatIndex_ >= MAX_SLOT)
        {
            Debug.Log("[WarPrizeController] out of range slot");
        }
        else
        {
            StoryRewardController controller = StoryRewardController.Create(k);
            NGUIUtility.SetParent(controller.gameObject, slotObjs[currentSloatIndex_]);
            currentSloatIndex_++;
        }
    }

    /// <summary>
    /// Adapts an Action to ICallable so a plain method can be stored as finishCallback_; Call
    /// ignores its arguments and returns null.
    /// </summary>
    private sealed class ActionCallable : ICallable
    {
        private readonly Action action_;

        public ActionCallable(Action action)
        {
            action_ = action;
        }

        public object Call(object[] args)
        {
            action_();
            return null;
        }
    }
}
