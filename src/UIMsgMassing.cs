/*
 * Builds a march request from UI data and sends it through NetMgr. The popup opened before sending
 * is closed, together with the march preparation page, when the reply arrives. Results are also
 * stored into DataMgr and a page is opened.
 */
using proto.new_message;
public class UIMsgMassing
{
    public UIMsgMassing() { }

    //发起集结请求
    public void Send_massing_Army_request(marchinfo mInfo, int m_time)
    {
        UIMgr.Instance.Open(EUIPage.UI_Popup, null);
        byte[] msg = null;
        proto.new_message.c2s_march_request req = new proto.new_message.c2s_march_request();

        // A null Alist is skipped; otherwise each army is copied as an id and count pair.
        if (mInfo.Alist != null)
        {
            for (int i = 0; i < mInfo.Alist.Count; i++)
			{
			    proto.new_message.ArmyInfo InAInfo = new ArmyInfo();
                InAInfo.AID = mInfo.Alist[i].AID;
                InAInfo.ACount = mInfo.Alist[i].ACount;
                req.army_list.Add(InAInfo);
			}
        }        
        // MType is cast straight to MarchType, so both must use the same numbering.
        req.march_type = (MarchType)mInfo.MType;
        req.castle_id = DataMgr.CCastleGuid;
        req.target_grid_x = mInfo.TargetX;
        req.target_grid_y = mInfo.TargetY;
        req.hero_id = mInfo.HeroID;
        msg = Serialize.GetProtocolBuffer<proto.new_message.c2s_march_request>(req);
        NetMgr.Instance.SendMessageToGameSvr(2709, msg, Send_massing_Army_Response);

    }

    private void Send_massing_Army_Response(byte[] msg)
    {
        // The reply body is not read; any answer closes both pages.
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        UIMgr.Instance.Close(EUIPage.UI_marchPrepare);
    }

    //请求集结战信息
    public void Send_massing_info_request(uint league_id)
    {
    }
    private void Send_massing_Info_Response(byte[] msg)
    {
        UIMgr.Instance.Close(EUIPage.UI_Popup);
        Mass_info mass_j = new Mass_info();

        // Overwrites an entry with the same mass_id or adds a new one, so a repeated id does not
        // throw.
        if (DataMgr.Instance.m_mass_info.ContainsKey(mass_j.mass_id))
        {
            DataMgr.Instance.m_mass_info[mass_j.mass_id] = mass_j;
        }
        else
            DataMgr.Instance.m_mass_info.Add(mass_j.mass_id, mass_j);
        UIMgr.Instance.Open(EUIPage.UI_AllianceWarInfo, null);
    }


}
