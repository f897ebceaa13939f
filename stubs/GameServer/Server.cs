// Game-server stand-in: the login server and the gate, listening on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class Server : IDisposable
	{
		readonly TcpListener m_login;
		readonly TcpListener m_gate;
		readonly List<Connection> m_connections = new List<Connection>();

		public readonly Responder Responder;
		public int LoginPort { get { return ((IPEndPoint)m_login.LocalEndpoint).Port; } }
		public int GatePort { get { return ((IPEndPoint)m_gate.LocalEndpoint).Port; } }

		// Ports of 0 take any free port. The game configuration is data/game_config.json, copied beside the program as gameserver/game_config.json.
		public Server(int loginPort, int gatePort)
		{
			Responder = new Responder(Path.Combine(AppContext.BaseDirectory, "gameserver", "game_config.json"));
			m_login = new TcpListener(IPAddress.Loopback, loginPort);
			m_gate = new TcpListener(IPAddress.Loopback, gatePort);
		}

		public void Start()
		{
			m_login.Start();
			m_gate.Start();
			Responder.GatePort = GatePort;
			new Thread(() => Accept(m_login, false)) { IsBackground = true }.Start();
			new Thread(() => Accept(m_gate, true)) { IsBackground = true }.Start();
			Console.WriteLine("login server on 127.0.0.1:{0}, gate on 127.0.0.1:{1}", LoginPort, GatePort);
		}

		void Accept(TcpListener listener, bool isGate)
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					lock (m_connections) m_connections.Add(new Connection(client, Responder, isGate));
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		public void Dispose()
		{
			m_login.Stop();
			m_gate.Stop();
			lock (m_connections) foreach (Connection c in m_connections) c.Close();
		}
	}
}
