// Game-server stand-in: one client socket, read and written in the client's framing (MessagePacket).
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class Connection
	{
		readonly TcpClient m_client;
		readonly NetworkStream m_stream;
		readonly Responder m_responder;
		readonly object m_writeLock = new object();

		public readonly bool IsGate;
		public Player Player;

		public Connection(TcpClient client, Responder responder, bool isGate)
		{
			m_client = client;
			m_stream = client.GetStream();
			m_responder = responder;
			IsGate = isGate;
			new Thread(Read) { IsBackground = true, Name = isGate ? "gate" : "login" }.Start();
		}

		static bool ReadExactly(Stream s, byte[] buffer, int count)
		{
			int done = 0;
			while (done < count)
			{
				int n = s.Read(buffer, done, count - done);
				if (n <= 0) return false;
				done += n;
			}
			return true;
		}

		void Read()
		{
			try
			{
				byte[] head = new byte[SocketConnect.HeadSize];
				while (ReadExactly(m_stream, head, head.Length))
				{
					int id = BitConverter.ToUInt16(head, 2);
					int bodyLength = BitConverter.ToUInt16(head, 8);
					byte[] body = new byte[bodyLength + 1];
					if (!ReadExactly(m_stream, body, body.Length)) break;
					Array.Resize(ref body, bodyLength);
					try { m_responder.Handle(this, id, body); }
					catch (Exception e) when (!(e is IOException))
					{
						// One message the stand-in cannot answer leaves the connection open for the next.
						Console.WriteLine("{0}: no answer to message {1}: {2}", IsGate ? "gate" : "login", id, e.Message);
					}
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			Close();
		}

		// Sends one message (null: an empty body): a response carries its request's id plus one.
		public void Send(int id, object message)
		{
			MemoryStream ms = new MemoryStream();
			if (message != null) ProtoBuf.Serializer.NonGeneric.Serialize(ms, message);
			MessagePacket packet = new MessagePacket(id, ms.ToArray(), null);
			lock (m_writeLock)
			{
				try { m_stream.Write(packet.buffer, 0, packet.bufferSize); }
				catch (IOException) { }
				catch (ObjectDisposedException) { }
			}
		}

		public void Close() { m_client.Close(); }
	}
}
