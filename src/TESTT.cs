/*
 * A Unity test component that opens a login socket, sends a client-active request on a button
 * press and handles the server's version response. Awake creates the socket, subscribes to
 * VERSION_RESPONSE and installs a message chain in which each stage is built around the next,
 * ending at the protocol dispatcher.
 */
using System.Net.Sockets;
using galvenia.net.abst;
using galvenia.net.impl;
using UnityEngine;
using proto.new_message;
using galvenia.net;

public class TESTT : MonoBehaviour
{
    private GalveniaSocket socket;

    private void Awake()
    {
        socket = new GalveniaSocket("LoginSvr", AddressFamily.InterNetwork, 1024);
        socket.SetAutoRelease(true);
        EventMgr.Instance.AddEventListener<s2c_version_response>(ECoreEventType.VERSION_RESPONSE, OnVersionResponse);

        //配置消息处理链
        var dispatcher = new GalveniaProtocolDispatcher();
        var protocolFilter = new GalveniaProtocolFilter(dispatcher);
        var byteBufFilter = new ByteBufFilter(protocolFilter);
        var msgProcess = new GalveniaMsgProcess(byteBufFilter);

        socket.SetMsgProcess(msgProcess);
    }

    private void OnVersionResponse(CoreEvent<s2c_version_response> arg)
    {
        var data = arg.Data;
        if (data.error_code == 0)
        {
            Log.DTag("net", "版本验证成功,channel:{0}", data.challenge);
        }
        else
        {
            Log.ETag("net", "版本验证失败");
        }
        // The socket is released after any version response, whether it succeeded or failed.
        socket.ReleaseSocket();
    }

    private void OnGUI()
    {
        if (GUILayout.Button("Login"))
        {
            socket.BeginConnect("192.168.1.129", 27040);
        }
        if (GUILayout.Button("Send"))
        {
            var packet = new c2s_Client_Active_Request();
            packet.client_info = SoltaLor.GetClientInfo();
            socket.Send((int)message_id.c2s_Client_Active_Request, Serialize.GetProtocolBuffer(packet));
        }
    }

    private void OnDestroy()
    {
        // The handler removed must be the same one added in Awake, so that the event stops calling
        // into a destroyed component.
        EventMgr.Instance.RemoveEventListener<s2c_version_response>(ECoreEventType.VERSION_RESPONSE,OnVersionResponse);
        socket.ReleaseSocket();
    }
}
