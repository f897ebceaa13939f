using proto.new_message;
using UnityEngine;

public class UIMsgLogin
{

    public UIMsgLogin()
    {
    }

    /// <summary>
    /// The ready message is sent last, after the task and daily-task requests are queued.
    /// </summary>
    public void Login_Request()
    {
        //请求任务
        NetMgr.Instance.UINetMsgTask.Empire_Task_request(1);

        DailyTaskMgr.Instance.Get_Task_Brief_Request();

        Client_GameReady_request();
    }

    // Client_Game_ReadyMSG
    public void Client_GameReady_request()
    {
        byte[] protobuf = null;
        c2s_ClientGameReady_request request = new c2s_ClientGameReady_request();
        request.user_id = DataMgr.Instance.UserData.UserID;
        protobuf = Serialize.GetProtocolBuffer(request);
        // No callback is passed; the server is only told the client is ready, and no reply is read
        // here.
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_ClientGameReady_request, protobuf, null);
    }
}
