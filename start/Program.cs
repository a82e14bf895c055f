// The start: does the Unity player's part for the game (see Runner).
using System;
using System.IO;

namespace GameStart
{
	public static class Program
	{
		/// <summary>
		/// dotnet run --project start [-- [--level NAME] [script-file]]: loads StartupScene (or the
		/// named level, as the editor plays an open one), then reads commands from the script file or
		/// standard input.
		/// </summary>
		public static int Main(string[] args)
		{
			string level = HTSceneManager.SCENE_STARTUP;
			string script = null;
			for (int i = 0; i < args.Length; ++i) {
				if (args[i] == "--level" && i + 1 < args.Length)
					level = args[++i];
				else
					script = args[i];
			}
			Runner runner = new Runner(Console.Out);
			runner.Boot(level);
			using (TextReader input = script != null ? new StreamReader(script) : Console.In)
				runner.Run(input);
			return 0;
		}
	}
}
