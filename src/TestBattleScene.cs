/*
 * Test battle scene. Once loaded, it reads attack and defend data from a local JSON file and sends
 * them to a socket server. On the reply it adds fixed reward data and replays the result as a
 * treasure battle.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TestBattleScene : BattlePlayerScene {
	
	/// <summary>
	/// Doubled braces are literal in String.Format, so the argument becomes the value of a root
	/// key, which OnTestBattle reads back out.
	/// </summary>
	private const string REWARDINFO_JSON_FORMAT = "{{\"root\":{0}}}";
	
	public TestBattleScene(): base() {
	
	}
	
	public override void Init() {
		base.Init("OnBattle");
	}
	
	public override void OnPostLoad(HTScene lastScene) {
		LoadFromNet();
	}
	
	
	private void LoadFromNet() {
		JsonValue jsonData = HTUtility.ReadJsonFromFile("TempBattle").Get("root");
		JsonValue attacks = jsonData.Get("attack");
		JsonValue defends = jsonData.Get("defend");
		SocketManager.GetInstance().SetIPAddress("203.0.113.10", 1234);
		SocketNetCommand c = new SocketNetCommand(NetProtocol.ON_TEST_BATTLE, OnTestBattle);
        c.AddField("attacks", attacks);
        c.AddField("defends", defends);
        c.UnAddGID();
        c.UnAddMac();
        SocketManager.GetInstance().Send(c);
	}
	
	/// <summary>
	/// Another path that builds the battle from a second local file instead of from the network.
	/// </summary>
	private void LoadLogDirectly() {
		JsonValue jsonData = HTUtility.ReadJsonFromFile("TempBattle2").Get("root");
		OnTestBattle(jsonData);
	}
	
	
	private void OnTestBattle(JsonValue jsonData) {
		// Attaches the parsed reward list under rewardInfo before BattleParams is built, so the
		// replay carries rewards.
		jsonData.Add("rewardInfo", JsonUtility.ToObject(String.Format(REWARDINFO_JSON_FORMAT,
				JsonUtility.UnEscapeJavascriptString("[{\"type\":1702,\"data\":\"\",\"num\":2,\"boxType\":2},{\"type\":1702,\"data\":\"\",\"num\":2,\"boxType\":3},{\"type\":1502,\"data\":\"\",\"num\":1,\"boxType\":4}]"))
				).Get("root"));
		Debug.Log(JsonUtility.ToString(jsonData));
		this.battleParams_ = new BattleParams(BattleSourceType.treasure, jsonData);
		this.ReplayImpl();
	}

}
