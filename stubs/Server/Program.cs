// Stands in for the game's server: the console program. `Server --port N` listens on 127.0.0.1:N
// (7301 when not given: Cfg's default gatePort) until it is stopped (Ctrl+C); with --veterans new
// accounts start past the guide.
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 7301;
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--port")
				{
					port = int.Parse(args[i + 1]);
				}
			}
			GameServer server = GameServer.start(port, Array.IndexOf(args, "--veterans") >= 0);
			Console.WriteLine("server stand-in listening on 127.0.0.1:" + server.port);
			ManualResetEvent stopped = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => {
				e.Cancel = true;
				stopped.Set();
			};
			stopped.WaitOne();
			server.stop();
		}
	}
}
