/*
 * Shows the detail panel for one story and starts its battles. Init fills in the title, the last
 * enemy's portrait and stars, and the cost and reward labels, and it reveals quick battle only for
 * stories the player has already passed. A normal battle sends ON_FINISH_STORY; on reply it
 * updates stamina, unlocks the next story or chapter on a win, grants rewards and loads the battle
 * scene. A quick battle may first ask the player to confirm the money cost, then sends
 * ON_QUICK_BATTLE and only grants rewards. Both requests share OnStoryFail for errors.
 */
using UnityEngine;
using System;

[Serializable]
public class StoryController : UIMaskComponent
{
    private const string GUI_PATH = "GUI/Transcript/StoryPanel";

    private const int MAX_SLOT = 6;

    /// <summary>
    /// Key passed to the money confirm dialog for the quick battle cost.
    /// </summary>
    private const string MONEY_NOTIFY_KEY = "QuickBattle";

    private const string LABEL_FORMAT = "{0}: ";

    private const string TITLE_FORMAT = "{0} - {1}";

    public Transform titleTrans;
    public Transform headPortraitTrans;
    public GameObject startPoint;
    public Transform nameTrans;
    public Transform levelTrans;

    public Transform engTrans;
    public Transform engLabelTrans;
    public Transform coinTrans;
    public Transform coinLabelTrans;
    public Transform expTrans;
    public Transform expLabelTrans;
    public Transform attackLabelTrans;
    public GameObject quickAttackMoneyObj;
    public Transform quickAttackLabelTrans;
    public Transform descLabelTrans;
    public Transform rewardLabelTrans;
    public Transform attackTrans;
    public GameObject quickAttackObj;
    /// <summary>
    /// Reward slots that RewardToSlotHelper fills at the end of Init.
    /// </summary>
    public GameObject[] slotObjs = new GameObject[MAX_SLOT];

    private Story story_;

    public static StoryController Create(Story story)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        StoryController inst = obj.GetComponent<StoryController>();
        inst.Init(story);
        return inst;
    }

    public virtual void Init(Story story)
    {
        story_ = story;

        // The title shows the chapter, then the index within that chapter, both computed from the
        // story id, for example "3 - 5".
        NGUIUtility.SetLabelText(string.Format(TITLE_FORMAT, TranscriptManager.GetInstance().CalChapter(story_.GetStoryId()), TranscriptManager.GetInstance().CalStoryIndex(story_.GetStoryId())), titleTrans);
        StoryEnemy enemy = story_.GetLastEnemy();
        // For a story with no enemies, the portrait, stars, name and level stay as they are in the
        // prefab.
        if (null != enemy)
        {
            NGUIUtility.SetSprite(enemy.GetIconImage(), headPortraitTrans);
            GameObject sailorStar = GameObject.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(enemy.GetStar()))) as GameObject;
            NGUIUtility.SetParent(sailorStar, startPoint);
            NameIconHelper.GetInstance().SetName(enemy.GetLocalName(), enemy.GetStar(), nameTrans, true);
            NGUIUtility.SetLabelText(enemy.GetLevel().ToString(), levelTrans);
        }

        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_use_physical_power")), engLabelTrans);
        NGUIUtility.SetLabelText(story_.GetCostPhysicalPower().ToString(), engTrans);
        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_get_coin")), coinLabelTrans);
        NGUIUtility.SetLabelText(story_.GetRewardCoin().ToString(), coinTrans);
        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_get_exp")), expLabelTrans);
        NGUIUtility.SetLabelText(story_.GetRewardExp().ToString(), expTrans);

        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_attack"), attackLabelTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_quick_attack"), quickAttackLabelTrans);
        NGUIUtility.SetLabelText(story_.GetLocalDesc(), descLabelTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_reward_label"), rewardLabelTrans);
        
        // The player's current story or any later one hasn't been cleared yet, so quick battle is
        // hidden. The attack button is moved to x 0, keeping its y and z, to take the freed space.
        if (story_.GetStoryId() >= PlayerInfo.GetInstance().GetStoryId())
        {
            NGUITools.SetActive(quickAttackObj, false);
            float ot = 0;
            attackTrans.localPosition = new Vector3(ot, attackTrans.localPosition.y, attackTrans.localPosition.z);
        }
        else
        {
            NGUITools.SetActive(quickAttackObj, true);
        }
        RewardToSlotHelper.Create(story_.GetRewardInfo(), slotObjs);

        // The money icon appears only when quick battle isn't free.
        NGUITools.SetActive(quickAttackMoneyObj, !PlayerInfo.GetInstance().GetFreeQuickBattle());
    }

    public virtual void OnClose(GameObject target)
    {
        EndWithMask();
    }

    public virtual void OnQuickBattle(GameObject target)
    {
        // Free quick battles skip the confirm dialog; otherwise the dialog calls
        // OnQuickBattleConfirm if the player accepts.
        if (PlayerInfo.GetInstance().GetFreeQuickBattle())
        {
            OnQuickBattleConfirm();
        }
        else
        {
            UIMoneyConfirmController.Create(MONEY_NOTIFY_KEY, OnQuickBattleConfirm, null,
            string.Format(LanguageManager.GetInstance().GetText("dialog_quick_battle_notify"), GlobalConfigManager.QuickBattleStoryMoneyNum));
        }
    }

    public virtual void OnQuickBattleConfirm()
    {
        // The checks run again here because this method is also the dialog callback. Money matters
        // only when quick battle isn't free, and stamina is checked next; either shortage shows
        // its prompt and sends nothing.
        if (!PlayerInfo.GetInstance().GetFreeQuickBattle() && !PlayerInfo.GetInstance().IsMoneyEnough(GlobalConfigManager.QuickBattleStoryMoneyNum))
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
        }     
        else if (!PlayerInfo.GetInstance().IsPhysicalPowerEnough(story_.GetCostPhysicalPower()))
        {
            NetUtility.ShowBuyPhysicalPowerDialog();
        }
        else
        {
            StartQuickBattle();
        }
    }

    private void StartQuickBattle()
    {
        SocketNetCommand hm = new SocketNetCommand(NetProtocol.ON_QUICK_BATTLE, QuickBattleSuccess, OnStoryFail);
        hm.AddField("storyId", story_.GetStoryId());
        SocketManager.GetInstance().Send(hm);
    }

    private void QuickBattleSuccess(JsonValue jsonData)
    {
        // The server returns the new stamina total, which replaces the local value instead of
        // having the cost subtracted locally.
        PlayerInfo.GetInstance().SetPhysicalPower(jsonData.Get("pp").GetInt());
        RewardInfo lk = NetUtility.ProcessCurrency(jsonData, true);
        PlayerInfo.GetInstance().ReceiveRewardForQuickBattle(lk);
    }

    public virtual void OnBattle()
    {
        if (!PlayerInfo.GetInstance().IsPhysicalPowerEnough(story_.GetCostPhysicalPower()))
        {
            NetUtility.ShowBuyPhysicalPowerDialog();
        }
        else
        {
            // Taps are ignored while a scene is loading, so a second tap can't send another
            // request.
            if (HTSceneManager.GetInstance().IsLoadingScene())
            {
                return;
            }
            StartBattle();
        }
        
    }

    private void StartBattle()
    {
        // Stores a page for this story's chapter in the session, except while the guide is
        // running.
        if (!GuideManager.GetInstance().IsWorking())
        {
            StoryPage jz = new StoryPage(story_.GetChapterId());
            SessionManager.GetInstance().SetStoryPage(jz);
        }
        SocketNetCommand hm = null;
        hm = new SocketNetCommand(NetProtocol.ON_FINISH_STORY, OnStorySuccess, OnStoryFail);
        JsonValue ls = JsonValue.Array();
        // The participant list holds only the local player's id.
        ls.Add(PlayerInfo.GetInstance().GetUserId());
        hm.AddField("gpIds", ls);
        hm.AddField("storyId", story_.GetStoryId());
        SocketManager.GetInstance().Send(hm);
    }

    private void OnStorySuccess(JsonValue json)
    {
        PlayerInfo.GetInstance().SetPhysicalPower(json.Get("pp").GetInt());

        // Only a win advances progress; a loss still goes on to rewards and the battle scene
        // below.
        if (json.Get("isWin").GetInt() != 0)
        {
            if (story_.IsBoss())
            {
                Chapter chapter = TranscriptManager.GetInstance().GetChapter(story_.GetChapterId());
                // Beating the boss opens the next chapter; when one actually opened, and the guide
                // isn't running, a page of -1 replaces the stored chapter page.
                bool isNextChapter = TranscriptManager.GetInstance().OpenNextChapter(chapter);
                if (isNextChapter && !GuideManager.GetInstance().IsWorking())
                {
                    StoryPage jz = new StoryPage(-1);
                    SessionManager.GetInstance().SetStoryPage(jz);
                }
                TaskManager.GetInstance().ProcessTranscriptTask();
            }
            else
            {
                // A normal win unlocks the story after this one.
                TranscriptManager.GetInstance().OpenNextStory(story_);
            }
           
        }

        RewardInfo lk = NetUtility.ProcessCurrency(json);
        PlayerInfo.GetInstance().ReceiveRewardForTranscript(lk);
        StoryEnemy firstEnemy = story_.GetLastEnemy();

        // The battle scene gets the whole reply JSON and is loaded only after progress and rewards
        // have been applied.
        BattleParams bp = new BattleParams(BattleSourceType.story, json);
        BattlePlayerScene scene = BattlePlayerScene.Create(bp);
        HTSceneManager.GetInstance().LoadScene(scene);

    }

    private void OnStoryFail(JsonValue json)
    {
        int errorCode = NetUtility.GetStatusCode(json);
        // Only status code 1010 shows a tip, using the text key full_of_prison; other failures
        // show nothing here.
        if (1010 == errorCode)
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("full_of_prison"));
        }
    }


}
