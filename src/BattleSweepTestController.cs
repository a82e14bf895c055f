/*
 * Runs a repeated test battle between the two players taken from a first battle result and shows
 * the tally. Create loads the panel and calls Init, which records the first result and sends the
 * next request. Each server reply lands in OnOneSweepFinish, which counts it and sends another
 * request until SWEEP_COUNT results exist. In a white test, a second round of SWEEP_COUNT fights
 * follows with the sides swapped; after it, both summaries are shown and the numbers are saved
 * locally.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class BattleSweepTestController : UIMaskComponent
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Warfare/ArenaSweepPanel";

    [NonSerialized]
    private static string TEST_LOG_SUFIX = ".test";

    [NonSerialized]
    private static string ATTACK_CONTENT = "black is you    {0}";

    [NonSerialized]
    private static string DEFEND_CONTENT = "white is you    {0}";

    [NonSerialized]
    private static string BLACK_SUM_CONTENT = "win {0}/{1} when you're black";

    [NonSerialized]
    private static string WHITE_SUM_CONTENT = "win {0}/{1} when you're white";

    private JsonValue firstJson_;

    private JsonValue attackJson_;

    private JsonValue defendJson_;

    /// <summary>
    /// Holds every result in arrival order, the first result included. Its Count decides both which
    /// tally a win goes to and when each round ends.
    /// </summary>
    private List<JsonValue> resultList_;

    private bool isWhiteTest_;

    private int blackWin_;

    /// <summary>
    /// Counts fights in the swapped round where the server's isWin is positive; the code treats
    /// these as the player losing.
    /// </summary>
    private int whiteLost_;

    /// <summary>
    /// As a public serialized field, its value can come from the prefab instead of the
    /// constructor's 100.
    /// </summary>
    public int SWEEP_COUNT;

    public UIGrid container;

    public UserInfoTransContent attackPlayerTransContent;

    public UserInfoTransContent defendPlayerTransContent;

    public Transform closeButtonTrans;

    public BattleSweepTestController()
    {
        resultList_ = new List<JsonValue>();
        SWEEP_COUNT = 100;
    }

    public static BattleSweepTestController Create(JsonValue firstJson, bool isWhiteTest)
    {
        BattleSweepTestController arenaSweepController = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH))).GetComponent<BattleSweepTestController>();
        arenaSweepController.Init(firstJson, isWhiteTest);
        return arenaSweepController;
    }

    private void Init(JsonValue firstJson, bool isWhiteTest)
    {
        firstJson_ = firstJson;
        isWhiteTest_ = isWhiteTest;
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonTrans);
        // Only the first entry of the first result's log is read, and its attack and defend sides
        // are reused for every later request.
        JsonValue firstLogJson = firstJson.Get("log").Get(0);
        attackJson_ = firstLogJson.Get("attack");
        // Each side's skill list is cut down to level and id per skill before being added back
        // under the skills key.
        attackJson_.Add("skills", SimplifySkillData(attackJson_.Get("skills")));
        defendJson_ = firstLogJson.Get("defend");
        defendJson_.Add("skills", SimplifySkillData(defendJson_.Get("skills")));
        PlayerAbilityInfo component = new PlayerAbilityInfo();
        component.Init(attackJson_);
        attackPlayerTransContent.CreateFromJson(component);
        component = new PlayerAbilityInfo();
        component.Init(defendJson_);
        defendPlayerTransContent.CreateFromJson(component);
        resultList_.Add(firstJson_);
        // The first result counts toward the black tally, so a full black round is SWEEP_COUNT
        // results including this one.
        if (firstJson_.Get("isWin").GetInt() > 0)
        {
            blackWin_++;
        }

        SendRequest(false);
    }

    private JsonValue SimplifySkillData(JsonValue skillsJson)
    {
        JsonValue skillList = JsonValue.Array();
        for (int i = 0; i < skillsJson.GetLength(); i++)
        {
            JsonValue skillJson = skillsJson.Get(i);
            JsonValue json = new JsonValue();
            json.Add("level", skillJson.Get("level").GetInt());
            json.Add("id", skillJson.Get("id").GetInt());
            skillList.Add(json);
        }

        return skillList;
    }

    public virtual void OnOneSweepFinish(JsonValue json)
    {
        resultList_.Add(json);
        if (json.Get("isWin").GetInt() > 0)
        {
            // With a count of 100, wins in results 2 to 100 go to blackWin_, and positive results
            // 101 to 200 (the swapped round) go to whiteLost_.
            if (resultList_.Count <= SWEEP_COUNT)
            {
                blackWin_++;
            }
            else
            {
                whiteLost_++;
            }
        }

        // Only one request is in flight at a time, because the next one is sent only from this
        // reply handler.
        if (resultList_.Count < SWEEP_COUNT)
        {
            SendRequest(false);
            return;
        }

        // A black-only test stops here with only the black summary and nothing saved.
        if (!isWhiteTest_)
        {
            SweepInfoItemController.Create(string.Format(BLACK_SUM_CONTENT, blackWin_, SWEEP_COUNT), null, container.gameObject);
            container.Reposition();
            return;
        }

        // The reply that brings the count to SWEEP_COUNT triggers the first swapped request; the
        // summaries appear once 2 × SWEEP_COUNT results exist.
        if (resultList_.Count < SWEEP_COUNT * 2)
        {
            SendRequest(true);
            return;
        }

        string content = string.Format(BLACK_SUM_CONTENT, blackWin_, SWEEP_COUNT);
        SweepInfoItemController sweepInfoItemController = SweepInfoItemController.Create(content, null, container.gameObject);
        // White wins are derived as SWEEP_COUNT minus the swapped fights won by the attacker; for
        // example, 30 such fights out of 100 shows "win 70/100".
        content = string.Format(WHITE_SUM_CONTENT, SWEEP_COUNT - whiteLost_, SWEEP_COUNT);
        sweepInfoItemController = SweepInfoItemController.Create(content, null, container.gameObject);
        container.Reposition();
        SaveToLocal();
    }

    private void SaveToLocal()
    {
        JsonValue json = new JsonValue();
        json.Add("attack", attackJson_);
        json.Add("defend", defendJson_);
        json.Add("sweepCount", SWEEP_COUNT);
        json.Add("blackWin", blackWin_);
        json.Add("whiteWin", SWEEP_COUNT - whiteLost_);
        // The key is the seconds since startup, written as text.
        HTUtility.SaveBattleLog(Time.time.ToString(), json);
    }

    /// <summary>
    /// Clears the container's children, then adds one line per stored result. Entries from index
    /// SWEEP_COUNT onward are swapped-side fights, so their win and lose text is inverted.
    /// </summary>
    private void RefreshSweepResult()
    {
        IEnumerator enumerator = container.transform.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                object runtimeObject = enumerator.Current;
                if (!(runtimeObject is Transform))
                {
                    runtimeObject = Boo.Lang.Runtime.RuntimeServices.Coerce(runtimeObject, typeof(Transform));
                }

                // Each child is converted to a Transform if needed, and its game object is
                // destroyed at once so no old rows remain when the list is rebuilt.
                Transform obj = (Transform)runtimeObject;
                DestroyImmediate(obj.gameObject);
            }
        }
        finally
        {
            if (enumerator is IDisposable)
            {
                ((IDisposable)enumerator).Dispose();
            }
        }

        for (int i = 0; i < resultList_.Count; i++)
        {
            JsonValue resultJson = resultList_[i];
            string format = ATTACK_CONTENT;
            string arg = ((resultJson.Get("isWin").GetInt() > 0) ? "win" : "lose");
            if (i >= SWEEP_COUNT)
            {
                format = DEFEND_CONTENT;
                arg = ((resultJson.Get("isWin").GetInt() == 0) ? "win" : "lose");
            }

            string content = string.Format(format, arg);
            SweepInfoItemController component = SweepInfoItemController.Create(content, null, container.gameObject);
        }

        container.Reposition();
    }

    private void SendRequest(bool isRevert)
    {
        // Every request names OnOneSweepFinish as its reply handler and carries one-element attack
        // and defend lists; isRevert swaps which player attacks.
        SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_TEST_BATTLE, OnOneSweepFinish);
        JsonValue attacks = JsonValue.Array();
        JsonValue defends = JsonValue.Array();
        if (!isRevert)
        {
            attacks.Add(attackJson_);
            defends.Add(defendJson_);
        }
        else
        {
            attacks.Add(defendJson_);
            defends.Add(attackJson_);
        }

        socketNetCommand.AddField("attacks", attacks);
        socketNetCommand.AddField("defends", defends);
        SocketManager.GetInstance().Send(socketNetCommand);
    }

    public virtual void OnConfirm()
    {
        End();
    }
}
