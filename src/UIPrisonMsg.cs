using proto.new_message;
using UnityEngine;

/// <summary>
/// Prison (captured heroes): the prison list request of the current castle and the actions of the
/// captive hero rows.
/// </summary>
public static class UIPrisonMsg
{
    /// <summary>
    /// Full confinement time in seconds (hero_struct Hero_Confinement_Time in the config).
    /// </summary>
    public static long TotalTime;

    /// <summary>
    /// The reply goes to the callback if one is given, else to s2c_prison_hero_info_response in
    /// the notification switch, which fills the current castle's PrisonList.
    /// </summary>
    public static void ReqPrisonList(NetCall callback = null)
    {
        c2s_prison_hero_info_request request = new c2s_prison_hero_info_request();
        request.castle_id = DataMgr.CCastleGuid;
        Utils.Send(message_id.c2s_prison_hero_info_request, request, callback);
    }

    /// <summary>
    /// Opens the mail page addressed to the given player; from is the page shown again when it closes.
    /// </summary>
    public static void SendEmail(ulong userId, string userName, string title, int writeType, EUIPage from)
    {
        Email_User_info info = new Email_User_info(userId, userName, title, writeType);
        info.from = from;
        UIMgr.Instance.Open(EUIPage.UI_Email_Write, info);
    }

    /// <summary>
    /// Goes to the prison's cell in the current kingdom.
    /// </summary>
    public static void Rescue(int x, int y)
    {
        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, x, y);
    }
}
