// Game-server stand-in program: GameServer [--login-port N] [--gate-port N] [--log-port N]; runs until killed.
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int loginPort = 27003, gatePort = 27004, logPort = 27005;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--login-port") loginPort = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--gate-port") gatePort = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else if (args[i] == "--log-port") logPort = int.Parse(args[++i], CultureInfo.InvariantCulture);
				else
				{
					Console.Error.WriteLine("usage: GameServer [--login-port N] [--gate-port N] [--log-port N]");
					return 2;
				}
			}
			using (Server server = new Server(loginPort, gatePort, logPort))
			{
				server.Start();
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
