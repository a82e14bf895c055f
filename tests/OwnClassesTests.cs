using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The game's own classes that the replies and screens rest on: the JSON reading and writing,
	/// the texts, the frame-polled timer, the money check and the reward button's slide.
	/// </summary>
	public class OwnClassesTests
	{
		[Fact]
		public void JsonReadsMissingKeysAsNullAndNumberText()
		{
			JsonValue json = JsonUtility.ToObject("{\"count\":\"12\",\"rate\":\"0.5\",\"level\":7,\"id\":1234567890123,\"list\":[1]}");
			Assert.True(json.Get("none").IsNull());
			Assert.True(json.Get("none").Get("deeper").IsNull());
			Assert.True(json.Get("list").Get(3).IsNull());
			Assert.Equal(0, json.Get("none").GetInt());
			Assert.Equal(5, JsonUtility.GetInt(json, "none", 5));
			Assert.Equal(12, json.Get("count").GetInt());
			Assert.Equal(0.5f, json.Get("rate").GetFloat());
			Assert.Equal(7f, json.Get("level").GetFloat());
			Assert.Equal(1234567890123L, json.Get("id").GetLong());
		}

		[Fact]
		public void JsonRoundTripsAndReadsJsonCarriedInAString()
		{
			string text = "{\"zeta\":1,\"alpha\":\"Kapitän \\\"Ø\\\" 船長\",\"list\":[true,null,0.25],\"inner\":{\"b\":\"x\",\"a\":[]}}";
			JsonValue json = JsonUtility.ToObject(text);
			Assert.Equal(text, JsonUtility.ToString(json));
			Assert.Equal(new[] { "zeta", "alpha", "list", "inner" }, json.GetKeys());
			Assert.Equal("Kapitän \"Ø\" 船長", json.Get("alpha").GetString());

			JsonValue config = JsonUtility.ToObject("{\"content\":\"{\\\"upgradeInfo\\\":[{\\\"level\\\":2}]}\"}");
			JsonValue content = JsonUtility.ToObjectFromJS(config.Get("content").GetString());
			Assert.Equal(2, content.Get("upgradeInfo").Get(0).Get("level").GetInt());
		}

		[Fact]
		public void LanguageShowsTheKeyOfAMissingText()
		{
			using Game game = new Game();
			LanguageManager.GetInstance().Init();
			Assert.Equal("no_such_text_key", LanguageManager.GetInstance().GetText("no_such_text_key"));
			Assert.NotEqual("server_timeout", LanguageManager.GetInstance().GetText("server_timeout"));
		}

		[Fact]
		public void SchedulerFiresOncePerSpanAndCarriesTheRest()
		{
			// As GameManager.Update polls it: one call a frame with the frame's time.
			Scheduler scheduler = new Scheduler();
			scheduler.SetSpanTime(1);
			Assert.False(scheduler.IsReady(0.75f));
			Assert.True(scheduler.IsReady(0.75f));
			Assert.False(scheduler.IsReady(0.25f));
			Assert.True(scheduler.IsReady(0.25f));
			// A long frame fires once; the time past the span fires the next poll.
			Assert.True(scheduler.IsReady(2.5f));
			Assert.True(scheduler.IsReady(0f));
			Assert.False(scheduler.IsReady(0.25f));
		}

		[Fact]
		public void MoneyCheckFollowsTheLoadedBalance()
		{
			using Game game = new Game();
			// As a 1001 reply loads the player.
			PlayerInfo.GetInstance().LoadBasic(JsonUtility.ToObject("{\"sc\":0,\"gameProfile\":{\"gpId\":\"20001\",\"coin\":500,\"money\":20}}"));
			Assert.True(MoneyTypeHelper.CheckEnough(MoneyType.Coin, 500));
			Assert.False(MoneyTypeHelper.CheckEnough(MoneyType.Coin, 501));
			Assert.True(MoneyTypeHelper.CheckEnough(MoneyType.Diamond, 20));
			Assert.False(MoneyTypeHelper.CheckEnough(MoneyType.Diamond, 21));
		}

		[Fact]
		public void RewardButtonSlidesInThePanelsSpace()
		{
			// A panel moved off its parent's origin; the button starts under it, as the prefab holds it.
			using Game game = new Game();
			Transform panel = new GameObject("panel").transform;
			panel.parent = new GameObject("root").transform;
			panel.localPosition = new Vector3(100, 50, 0);
			RobBtnAnimation anim = new GameObject("button").AddComponent<RobBtnAnimation>();
			anim.transform.parent = panel;
			anim.transform.localPosition = new Vector3(20, 10, 0);
			anim.btnWidgets = new UIWidget[0];
			anim.isPanelChange = true;
			anim.hideOffsetX = 40;
			anim.StartImpl();
			anim.PlayAnimation().MoveNext();
			Assert.Equal(new Vector3(-20, 10, 0), anim.transform.localPosition);
			anim.FinishPlay();
			anim.OpenDirect();
			Assert.Equal(new Vector3(120, 60, 0), anim.transform.position);
		}
	}
}
