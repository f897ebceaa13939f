/*
 * Tests the network layer against a real TCP listener on a loopback port the system picks.
 * Received bytes must be framed into whole packets on NetMgr's receive queue, however they are
 * split, and the server closing must close the client. StartUpMgr must send its first message and
 * then follow the server's close. ProcessReceiveMsg must route a packet to the callback stored in
 * sendCatch or, with none, to EventSysteam.OnServerResp. Each test stops its listener in finally,
 * and the tests that build objects also call PlayerLoop.Reset.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using proto.new_message;
using UnityEngine;
using Xunit;

public class NetTests
{
    /// <summary>
    /// Packs a frame as a sender would, then unpacks its header into an empty packet, giving the
    /// kind of packet ProcessReceiveMsg receives.
    /// </summary>
    static MessagePacket Incoming(message_id id, byte[] body)
    {
        var mp = new MessagePacket(0);
        mp.PacketHeadUnpack(new MessagePacket((int)id, body, null).buffer);
        return mp;
    }

    [Fact]
    public void AFrameSentWholeAndOneSentInPiecesBothReachTheReceiveQueueWhole()
    {
        var net = new GameObject("net").AddComponent<NetMgr>();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            // Port 0 let the system choose a free port, read back from the listener here.
            var client = new SocketConnect("test", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, AddressFamily.InterNetwork, net);
            client.StartConnect();
            using (Socket peer = listener.AcceptSocket())
            {
                byte[] body = Serialize.GetProtocolBuffer(new c2s_Create_Mass_Request { castle_id = 7, waitingSecond = 300 });
                // A frame with a one-byte body, sent whole.
                byte[] first = new MessagePacket((int)message_id.s2c_event_response, new byte[] { 5 }, null).buffer;
                byte[] second = new MessagePacket((int)message_id.s2c_chat_ntf, body, null).buffer;
                peer.Send(first);
                // The second frame arrives in three pieces with pauses between: 4 bytes, then 10,
                // then the rest, so the reader first sees only part of it.
                peer.Send(second, 0, 4, SocketFlags.None);
                Thread.Sleep(50);
                peer.Send(second, 4, 10, SocketFlags.None);
                Thread.Sleep(50);
                peer.Send(second, 14, second.Length - 14, SocketFlags.None);

                var clock = Stopwatch.StartNew();
                while (net.DequeueCount() < 2 && clock.ElapsedMilliseconds < 5000) Thread.Sleep(10);
                Assert.Equal(2, net.DequeueCount());

                MessagePacket a = net.DequeueReceiveQueue();
                Assert.Equal((int)message_id.s2c_event_response, a.protocolID);
                // The body comes back one byte longer, with a zero at the end: one byte sent, two
                // read.
                Assert.Equal(new byte[] { 5, 0 }, a.buffer);

                MessagePacket b = net.DequeueReceiveQueue();
                Assert.Equal((int)message_id.s2c_chat_ntf, b.protocolID);
                Assert.Equal(body.Length + 1, b.buffer.Length);
                // The frame carries only bytes, so a c2s_Create_Mass_Request body decodes fine
                // under a chat id, extra byte included.
                var copy = Serialize.Gamelogic_Deserialize<c2s_Create_Mass_Request>(b.buffer);
                Assert.Equal(7u, copy.castle_id);
                Assert.Equal(300u, copy.waitingSecond);
            }
            client.CloseConnection();
        }
        finally
        {
            listener.Stop();
            PlayerLoop.Reset();
        }
    }

    [Fact]
    public void TheServerClosingTheConnectionClosesTheClientsSocket()
    {
        var net = new GameObject("net").AddComponent<NetMgr>();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            var client = new SocketConnect("test", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, AddressFamily.InterNetwork, net);
            client.StartConnect();
            using (Socket peer = listener.AcceptSocket())
            {
                var clock = Stopwatch.StartNew();
                while (!net.isConnectSuccess && clock.ElapsedMilliseconds < 5000) Thread.Sleep(10);
                Assert.True(net.isConnectSuccess);

                // Shutting down both ways and closing ends the client's reads; its socket and
                // NetMgr must both show disconnected within five seconds.
                peer.Shutdown(SocketShutdown.Both);
                peer.Close();
                clock.Restart();
                while (client.Connected && clock.ElapsedMilliseconds < 5000) Thread.Sleep(10);
                Assert.False(client.Connected);
                Assert.False(net.isConnectSuccess);
            }
        }
        finally
        {
            listener.Stop();
            PlayerLoop.Reset();
        }
    }

    [Fact]
    public void TheStartUpModuleSendsTheClientInfoStaysConnectedAndClosesWhenTheServerDoes()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            new StartUpMgr().Start(AddressFamily.InterNetwork, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // Poll takes microseconds, so this waits five seconds for a pending connection on the
            // listening socket.
            Assert.True(listener.Server.Poll(5000000, SelectMode.SelectRead), "the client did not connect");
            using (Socket peer = listener.AcceptSocket())
            using (var stream = new NetworkStream(peer))
            {
                stream.ReadTimeout = 5000;
                byte[] head = new byte[StartUpMgr.HeadSize];
                stream.ReadExactly(head);
                // Bytes 2 and 3 of the header hold the message id, low byte first.
                Assert.Equal((int)message_id.c2s_Client_Active_Request, head[2] | head[3] << 8);
                // Bytes 8 and 9 hold the body length, low byte first; one byte more follows the
                // body, as in the frames read above.
                byte[] body = new byte[(head[8] | head[9] << 8) + 1];
                stream.ReadExactly(body);
                Assert.Equal("{}", Serialize.Gamelogic_Deserialize<c2s_Client_Active_Request>(body).client_info);
                // Nothing readable for one second means the client neither sent more nor closed.
                Assert.False(peer.Poll(1000000, SelectMode.SelectRead), "the client closed the connection");

                // Closing only the server's sending side; the client must close in turn, which
                // makes the socket readable with a Receive of 0 bytes.
                peer.Shutdown(SocketShutdown.Send);
                Assert.True(peer.Poll(5000000, SelectMode.SelectRead), "the client kept the connection the server closed");
                Assert.Equal(0, peer.Receive(new byte[1]));
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void AResponseGoesToItsRequestsCallbackAndAnUnrequestedMessageToTheServerListeners()
    {
        // DataRoot moves to a fresh temp folder, restored and deleted in finally.
        string oldRoot = PlayerLoop.DataRoot;
        string root = Path.Combine(Path.GetTempPath(), "game-tests-net-" + Path.GetRandomFileName());
        PlayerLoop.DataRoot = root;
        var uiCamera = new GameObject("MainUICamera");
        uiCamera.AddComponent<Camera>();
        foreach (string path in new[] { "MostFrontUICamera", "UIRoot/ExtendCamera" })
        {
            Transform parent = uiCamera.transform;
            // Each path is split at '/' into nested objects under MainUICamera, and its last
            // object gets a Camera.
            foreach (string name in path.Split('/'))
            {
                var child = new GameObject(name);
                child.transform.parent = parent;
                parent = child.transform;
            }
            parent.gameObject.AddComponent<Camera>();
        }
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("KingdomCamera").AddComponent<Camera>();
        new GameObject("GameMgr").AddComponent<GameMgr>();
        var net = new GameObject("net").AddComponent<NetMgr>();

        int request = (int)message_id.c2s_chat_request;
        byte[] answer = null;
        // A pending request under the chat request's id, whose callback stores the body of its
        // answer.
        net.sendCatch.Add(request, new MessagePacket(request, new byte[] { 1 }, data => answer = data));
        var heard = new List<int>();
        EventSysteam.TypeHandler<MessagePacket> listener = mp => heard.Add(mp.protocolID);
        EventSysteam.OnServerResp += listener;
        try
        {
            // The chat response finds that pending request; the event response has none.
            net.ProcessReceiveMsg(Incoming(message_id.s2c_chat_response, new byte[] { 9 }));
            net.ProcessReceiveMsg(Incoming(message_id.s2c_event_response, new byte[] { 4 }));

            Assert.Equal(new byte[] { 9, 0 }, answer);
            // The callback got the body with its extra zero byte, and the request was removed, so
            // a second answer would not find it.
            Assert.False(net.sendCatch.ContainsKey(request));
            // Only the unrequested message reached the listener.
            Assert.Equal(new[] { (int)message_id.s2c_event_response }, heard);
        }
        finally
        {
            EventSysteam.OnServerResp -= listener;
            PlayerLoop.Reset();
            PlayerLoop.DataRoot = oldRoot;
            Directory.Delete(root, true);
        }
    }
}
