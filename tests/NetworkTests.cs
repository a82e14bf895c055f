using System.IO;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The network layer as the game uses it: SocketManager sends a SocketNetCommand to the server
	/// stand-in, and ExecutionManager's pump hands the reply to the command's callbacks in a frame.
	/// </summary>
	public class NetworkTests
	{
		/// <summary>
		/// A game whose server answers each code with the given reply text, and SocketManager ready
		/// as SystemStartup leaves it (the host setting points every request at the stand-in).
		/// </summary>
		static Game Start(params string[] codeAndReply)
		{
			Game game = new Game(dir => {
				for (int i = 0; i < codeAndReply.Length; i += 2)
					File.WriteAllText(Path.Combine(dir, codeAndReply[i] + ".json"), codeAndReply[i + 1]);
			});
			LanguageManager.GetInstance().Init();
			SocketManager.GetInstance().Init();
			SocketManager.GetInstance().SetIPAddress("127.0.0.1", 1);
			return game;
		}

		static void Send(short code, System.Action<JsonValue> success, System.Action<JsonValue> fail)
		{
			SocketManager.GetInstance().Send(new SocketNetCommand(code, false, success, fail));
		}

		[Fact]
		public void RepliesReachSuccessWithTheirFields()
		{
			using Game game = Start("9001", "{\"sc\":0,\"name\":\"Kapitän\",\"gold\":12}", "200", "{\"sc\":0,\"note\":\"zipped\"}");
			JsonValue plain = null, zipped = null;
			Send(9001, json => plain = json, json => Assert.Fail("fail: " + json));
			// 200 goes out compressed and asks for a compressed reply.
			Send(200, json => zipped = json, json => Assert.Fail("fail: " + json));
			game.Until(() => plain != null && zipped != null);
			Assert.Equal("Kapitän", plain.Get("name").GetString());
			Assert.Equal(12, plain.Get("gold").GetInt());
			Assert.Equal("zipped", zipped.Get("note").GetString());
			Assert.True(zipped.Get("configs").GetLength() > 0);
		}

		[Fact]
		public void StatusOfTheCommandGoesToItsFailCallback()
		{
			using Game game = Start("9002", "{\"sc\":3001,\"left\":4}");
			JsonValue failed = null;
			Send(9002, json => Assert.Fail("success on sc 3001"), json => failed = json);
			game.Until(() => failed != null);
			Assert.Equal(4, failed.Get("left").GetInt());
		}

		[Fact]
		public void GlobalStatusShowsItsConfirmText()
		{
			using Game game = Start("9003", "{\"sc\":1041}");
			JsonValue failed = null;
			Send(9003, json => Assert.Fail("success on sc 1041"), json => failed = json);
			game.Until(() => failed != null);
			Assert.Contains(LanguageManager.GetInstance().GetText("ship_sailor_existed"), game.Show());
		}

		[Fact]
		public void RefusedConnectionTakesTheTimeoutPath()
		{
			using Game game = Start();
			game.Server.Stop();
			JsonValue failed = null;
			Send(9004, json => Assert.Fail("success without a server"), json => failed = json);
			game.Until(() => failed != null);
			Assert.Equal(NetStatusCode.NET_ERROR, failed.Get("sc").GetInt());
			Assert.Equal(LanguageManager.GetInstance().GetText("server_timeout"), failed.Get("errorMsg").GetString());
		}

		[Fact]
		public void ClearAllTasksDropsAPendingReply()
		{
			using Game game = Start();
			bool dropped = false, later = false;
			Send(9005, json => dropped = true, json => dropped = true);
			SocketManager.GetInstance().ClearAllTasks();
			Send(9006, json => later = true, null);
			game.Until(() => later);
			game.Runner.Frames(30);
			Assert.False(dropped);
		}
	}
}
