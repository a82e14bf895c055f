// Stand-in for the game's server: `dotnet run --project stubs/GameServer -- PORT DATA-FOLDER`.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = new Server().Start(int.Parse(args[0]), args[1]);
			Console.WriteLine("listening on 127.0.0.1:" + port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
