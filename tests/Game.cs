using System;
using System.IO;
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

		/// <summary>
		/// Runs frames until the object at the path shows the text.
		/// </summary>
		public void Sees(string path, string text, float seconds = 20f)
		{
			Until(() => Find(path) != null && Show(path).Contains(text), seconds);
		}

		/// <summary>
		/// Waits for the weak tip and returns what it shows.
		/// </summary>
		public string Tip()
		{
			Until(() => Find("WeakTipPanel(Clone)") != null);
			return Show("WeakTipPanel(Clone)");
		}

		public string Label(string path)
		{
			return Find(path).GetComponent<UILabel>().text;
		}

		/// <summary>
		/// From now on the server answers the code with this reply.
		/// </summary>
		public void Reply(int code, string json)
		{
			Reply(Data, code, json);
		}

		/// <summary>
		/// The server of this data folder answers the code with this reply.
		/// </summary>
		public static void Reply(string data, int code, string json)
		{
			File.WriteAllText(Path.Combine(data, code + ".json"), json);
		}

		/// <summary>
		/// Replaces a text in a file of the data folder.
		/// </summary>
		public static void Edit(string data, string file, string from, string to)
		{
			string path = Path.Combine(data, file);
			File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
		}

		/// <summary>
		/// Logs in with the profile's fields changed (pairs of old and new text of 1001.json).
		/// </summary>
		public static Game ShipWith(params string[] profile)
		{
			return new Game(data => {
				for (int i = 0; i < profile.Length; i += 2)
					Edit(data, "1001.json", profile[i], profile[i + 1]);
			}).Ship();
		}

		/// <summary>
		/// Logs in with the living cabin at level 5, housing five sailors unless cramped; the bag holds the given items.
		/// </summary>
		public static Game ShipWithBag(string bag = "", bool roomy = true, Action<string> more = null)
		{
			return new Game(data => {
				if (roomy)
					Edit(data, "901.json", "\"cabinNameId\":1001,\"level\":1", "\"cabinNameId\":1001,\"level\":5");
				Edit(data, "1001.json", "\"bag\":[]", "\"bag\":[" + bag + "]");
				more?.Invoke(data);
			}).Ship();
		}

		/// <summary>The business cabins' names (GameConfigCabinName), each with its model and page.</summary>
		public const int STORE = 2001, BAR = 2002, FISH = 2003, PRISON = 2004, TAILOR = 2005, CLUB = 2006, LIBRARY = 2007, SMITHY = 2008;

		/// <summary>
		/// The player's first business cabin (Business0) is this one; then the further edits.
		/// </summary>
		public static Action<string> Cabin(int nameId, Action<string> more = null)
		{
			return data => {
				Edit(data, "901.json", "\"cabinNameId\":2001", "\"cabinNameId\":" + nameId);
				more?.Invoke(data);
			};
		}

		/// <summary>
		/// Opens the page of the first business cabin as a player does: taps the cabin (as CabinCamera does),
		/// then the cabin panel's feature button.
		/// </summary>
		public void OpenCabin()
		{
			Do("send Business0 Select");
			Until(() => Find("BusinessCabinPanel(Clone)") != null);
			Do("send BusinessCabinPanel(Clone) OnExtra", "wait 1");
		}

		/// <summary>
		/// Logs in and opens the fishing page from its cabin, once the page shows the sample's plays left.
		/// </summary>
		public Game OpenFish()
		{
			Ship();
			OpenCabin();
			Until(() => Find("FishPanel(Clone)") != null && Show("FishPanel(Clone)").Contains("Plays left: 2"));
			return this;
		}

		/// <summary>
		/// The server stand-in prints each request it gets ("CODE BODY"); a test reads them from standard output.
		/// </summary>
		public sealed class Requests : IDisposable
		{
			readonly TextWriter old_ = Console.Out;
			readonly StringWriter log_ = new StringWriter();

			public Requests()
			{
				Console.SetOut(TextWriter.Synchronized(log_));
			}

			public override string ToString()
			{
				return log_.ToString();
			}

			public void Dispose()
			{
				Console.SetOut(old_);
			}
		}

		public void Dispose()
		{
			Player.Reset();
			Server.Stop();
		}
	}
}
