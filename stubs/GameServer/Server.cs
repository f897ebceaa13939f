// Game-server stand-in: the login server, the gate and the log upload address, listening on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using proto.new_message;

namespace GameServer
{
	public class Server : IDisposable
	{
		readonly TcpListener m_login;
		readonly TcpListener m_gate;
		readonly TcpListener m_log;
		readonly List<Connection> m_connections = new List<Connection>();

		public readonly Responder Responder;
		public int LoginPort { get { return ((IPEndPoint)m_login.LocalEndpoint).Port; } }
		public int GatePort { get { return ((IPEndPoint)m_gate.LocalEndpoint).Port; } }
		public int LogPort { get { return ((IPEndPoint)m_log.LocalEndpoint).Port; } }

		// Ports of 0 take any free port. The game configuration is data/game_config.json, copied beside the program as gameserver/game_config.json.
		public Server(int loginPort, int gatePort, int logPort = 0)
		{
			Responder = new Responder(Path.Combine(AppContext.BaseDirectory, "gameserver", "game_config.json"));
			m_login = new TcpListener(IPAddress.Loopback, loginPort);
			m_gate = new TcpListener(IPAddress.Loopback, gatePort);
			m_log = new TcpListener(IPAddress.Loopback, logPort);
		}

		public void Start()
		{
			m_login.Start();
			m_gate.Start();
			m_log.Start();
			Responder.GatePort = GatePort;
			Responder.LogPort = LogPort;
			new Thread(() => Accept(m_login, false)) { IsBackground = true }.Start();
			new Thread(() => Accept(m_gate, true)) { IsBackground = true }.Start();
			new Thread(AcceptLogs) { IsBackground = true }.Start();
			Console.WriteLine("login server on 127.0.0.1:{0}, gate on 127.0.0.1:{1}, log upload on http://127.0.0.1:{2}/log", LoginPort, GatePort, LogPort);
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

		// The log upload address: each HTTP post is read whole, one line tells its size, and the answer is "ok".
		void AcceptLogs()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = m_log.AcceptTcpClient())
					{
						try
						{
							NetworkStream s = client.GetStream();
							StringBuilder head = new StringBuilder();
							while (!head.ToString().EndsWith("\r\n\r\n"))
							{
								int b = s.ReadByte();
								if (b < 0) throw new IOException("closed");
								head.Append((char)b);
							}
							string[] lines = head.ToString().Split("\r\n");
							int length = 0;
							foreach (string line in lines)
								if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
							byte[] body = new byte[length];
							for (int done = 0, n; done < length; done += n)
								if ((n = s.Read(body, done, length - done)) <= 0) throw new IOException("closed");
							Console.WriteLine("log <- {0}: {1} bytes", lines[0], length);
							byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
							s.Write(reply, 0, reply.Length);
						}
						catch (IOException) { }
					}
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		// Sends a message (null: an empty body) to the player's gate connection, the latest one; false when the player has none.
		public bool Push(ulong userId, message_id id, object message)
		{
			Connection to = null;
			lock (m_connections)
				foreach (Connection c in m_connections)
					if (c.IsGate && c.Player != null && c.Player.UserId == userId) to = c;
			if (to == null) return false;
			to.Send((int)id, message);
			return true;
		}

		// Tells the player it is logged out (reason 0: logged in elsewhere; 1: the server restarts).
		public bool Kick(ulong userId, int reason)
		{
			return Push(userId, message_id.s2c_login_kick_notify, new s2c_login_kick_notify { reason = reason });
		}

		public void Dispose()
		{
			m_login.Stop();
			m_gate.Stop();
			m_log.Stop();
			lock (m_connections) foreach (Connection c in m_connections) c.Close();
		}
	}
}
