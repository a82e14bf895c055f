/*
 * Opens the plunder ranking dialog. Create instantiates the prefab and calls Init, which sets the
 * labels, hides the three podium slots and asks the server for the first 15 ranks. OnFetchRanks
 * then fills the podium from entries 0 to 2, adds a grid item for each later entry, shows the
 * minutes since the ranking was refreshed, and re-lays out the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RobRankListController : UIRootComponent
{
    public UIGrid container_;
    public GameObject preItem_;

    public UILabel titleLabel_;
    public UILabel closeButtonLabel_;
    public UILabel timeLabel_;

    public RobRankListItemController[] podiumRankListItems;

    [NonSerialized]
    private const int REQUEST_RANK_COUNT = 15;
    [NonSerialized]
    private const String RANK_KEY = "infos";
    private List<RobRankListItemController> rankInfoList_;

    public RobRankListController()
    {
        rankInfoList_ = new List<RobRankListItemController>();
    }

    public static RobRankListController Create(GameObject preRankList)
    {
		GameObject go = (GameObject)Instantiate(preRankList);
        RobRankListController controller = go.GetComponent<RobRankListController>();
		controller.Init ();
        return controller;
    }

    public virtual void Init()
    {
        titleLabel_.text = LanguageManager.GetInstance().GetText("dialog_rob_rank_list_title");
        closeButtonLabel_.text = LanguageManager.GetInstance().GetText("dialog_button_close");

        // The podium array must have at least three entries; they stay hidden until the response
        // arrives.
        for (int i = 0; i < 3; ++i)
        {
            podiumRankListItems[i].gameObject.SetActive(false);
        }

        SocketNetCommand netCommand = new SocketNetCommand(NetProtocol.ON_ROB_RANK, delegate(JsonValue json)
        {
            OnFetchRanks(json);
        });
        netCommand.AddField("start", 0);
        netCommand.AddField("num", REQUEST_RANK_COUNT);
        SocketManager.GetInstance().Send(netCommand);
    }

    private void OnFetchRanks(JsonValue json)
    {
        JsonValue result = json.Get(RANK_KEY);
        rankInfoList_.Clear();
        for (int i = 0; i < 3; ++i)
        {
            // The slot is shown before the null check, so a missing entry leaves that podium slot
            // visible with its prefab content.
            podiumRankListItems[i].gameObject.SetActive(true);
            JsonValue jv = result.Get(i);
            if (jv.IsNull())
            {
                continue;
            }
            ArenaRankData rankData = new ArenaRankData();
            rankData.Init(jv);
            podiumRankListItems[i].Init(rankData);
        }

        // Starts at index 3 because the first three entries are on the podium.
        for (int i = 3; i < result.GetLength(); ++i)
        {
            JsonValue jv = result.Get(i);
            if (jv.IsNull())
            {
                continue;
            }
            ArenaRankData rankData = new ArenaRankData();
            rankData.Init(jv);
            RobRankListItemController item = RobRankListItemController.Create(preItem_, rankData, container_.gameObject);
            rankInfoList_.Add(item);
        }

        //write down refresh time.
        long refreshTime = json.Get("refreshTime").GetLong();
        long secondPassed = GameManager.GetInstance().GetCurrentTime() - refreshTime;
        // The game clock counts seconds, so the difference is divided by 60 to get the minutes shown.
        long minutePassed = (long)(secondPassed/60f);

        // The minute count is truncated: 150 seconds gives 2.5, which becomes 2. A refresh time
        // ahead of the current time gives a negative value.
        String text = LanguageManager.GetInstance().GetText("dialog_rob_time_refresh");
		text = string.Format(text, minutePassed.ToString());
        timeLabel_.text = text;

        // Reposition runs after every item is added, so the grid lays out the full list.
        container_.Reposition();
    }

	public virtual void OnConfirm()
	{
	    EndWithMask();
	}
}
