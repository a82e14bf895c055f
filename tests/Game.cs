using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameStart;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
	/// <summary>
	/// One launch of the game for a test: the server stand-in on a free loopback port with a data
	/// folder of the test's own, the start's scene table and frames, and a fresh set of singletons.
	/// </summary>
	public sealed class Game : IDisposable
	{
		public readonly string Data;
		public readonly GameServer.Server Server = new GameServer.Server();
		public readonly StringWriter Output = new StringWriter();
		public readonly Runner Runner;

		public Game(Action<string> editData = null)
		{
			string root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Data = Path.Combine(root, "server");
			CopyFolder(Path.Combine(AppContext.BaseDirectory, "ServerData"), Data);
			editData?.Invoke(Data);
			int port = Server.Start(0, Data);
			Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1:" + port);
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", Path.Combine(root, "persistent"));
			Environment.SetEnvironmentVariable("GAME_SDK_USER_ID", "10001");
			Environment.SetEnvironmentVariable("GAME_SDK_USER_NAME", "Captain");
			ResetSingletons();
			Runner = new Runner(Output);
		}

		/// <summary>
		/// A new process would start with no singletons: the game's own are dropped.
		/// </summary>
		static void ResetSingletons()
		{
			foreach (Type type in typeof(SystemStartup).Assembly.GetTypes())
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !field.IsInitOnly && field.FieldType == type && !type.IsGenericTypeDefinition)
						field.SetValue(null, null);
		}

		static void CopyFolder(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string dir in Directory.GetDirectories(from))
				CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		public Game Boot(string level = HTSceneManager.SCENE_STARTUP)
		{
			Runner.Boot(level);
			return this;
		}

		/// <summary>
		/// Boots, enters the game as the login screen's button does, and waits for the ship screen.
		/// </summary>
		public Game Ship()
		{
			Boot();
			Until(() => Application.loadedLevelName == HTSceneManager.SCENE_LOAD_SCENE && Find("EnterGamePanelUI") != null);
			Runner.Frames(10);
			Do("send EnterGamePanelUI OnEnterGame EnterGamePanelUI");
			Until(() => Application.loadedLevelName == HTSceneManager.SCENE_SHIP_INSIDE && Find("BaseUIPanelController") != null);
			Runner.Frames(30);
			return this;
		}

		public void Do(params string[] lines)
		{
			foreach (string line in lines)
				Runner.Execute(line);
		}

		/// <summary>
		/// Runs frames until the condition holds; fails after the given game seconds.
		/// </summary>
		public void Until(Func<bool> condition, float seconds = 20f)
		{
			for (int frame = 0; frame * Runner.FRAME_TIME < seconds; ++frame) {
				if (condition())
					return;
				Runner.Frames(1);
			}
			Assert.Fail("condition not met in " + seconds + " s; screen:\n" + Show() + "\nlog:\n" + Output);
		}

		public string Show(string path = "")
		{
			return Runner.Show(path);
		}

		public GameObject Find(string path)
		{
			return Runner.Find(path);
		}

		public void Dispose()
		{
			Player.Reset();
			Server.Stop();
		}
	}
}
