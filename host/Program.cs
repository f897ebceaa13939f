// The host program: start scene, settings pointed at the given server, then frames until quit or time is up.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string server = "127.0.0.1:27003";
			string root = Path.Combine(Path.GetTempPath(), "game-host");
			double seconds = double.PositiveInfinity;
			bool login = false;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--server": server = args[++i]; break;
					case "--data-root": root = args[++i]; break;
					case "--seconds": seconds = double.Parse(args[++i], CultureInfo.InvariantCulture); break;
					case "--login": login = true; break;
					default:
						Console.Error.WriteLine("usage: Host [--server IP:PORT] [--data-root DIR] [--seconds N] [--login]");
						return 2;
				}
			}
			int colon = server.LastIndexOf(':');
			// The data folder and server settings are set before Build, because Build adds
			// GameMgr, which reads them.
			StartScene.UseData(root);
			StartScene.PointAt(server.Substring(0, colon), int.Parse(server.Substring(colon + 1), CultureInfo.InvariantCulture));
			StartScene.Build();

			const float frame = 1f / 30f;
			bool pressed = false;
			// Simulated time advances one 30th of a second per frame, so "--seconds 2" runs about
			// 60 frames; with no limit only a quit request ends it.
			for (double t = 0; t < seconds && !PlayerLoop.QuitRequested; t += frame)
			{
				PlayerLoop.Run(frame, frame, true);
				// Retried every frame until the login button exists and a click succeeds, then
				// never again.
				if (login && !pressed) pressed = StartScene.PressLogin();
			}
			PlayerLoop.Quit();
			return 0;
		}
	}
}
