/*
 * Keeps the player's hero job list on the client and exchanges job requests with the game server.
 * SyncJobRequest replaces the whole list from the server's reply. Unlocking a job or assigning a
 * hero patches the entry whose type matches the job id echoed by the server, then dispatches
 * Job_Unlock or Job_Distribute. GetCityJob exposes the list as a map keyed by job type. The list
 * is empty until a sync reply arrives, so earlier patches change nothing but still dispatch their
 * events.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// 此管理类用来管理: 主要是进入游戏的时候获取的数据.
/// 主城的主界面数据
/// </summary>
public class JobDataMgr
{
    private static JobDataMgr inst;

    /// <summary>
    /// Filled by SyncJobResponse; entries are matched on their type field, which holds the job id.
    /// </summary>
    private List<PlayerJobInfo> jobInfos;

    private JobDataMgr()
    {
        jobInfos = new List<PlayerJobInfo>();
    }

    /// <summary>
    /// data管理类实例
    /// </summary>
    public static JobDataMgr Instance
    {
        get
        {
            if (inst == null)
            {
                inst = new JobDataMgr();
            }
            return inst;
        }
    }

    #region 派遣英雄
    /// <summary>
    /// c2s_hero_job_unlock_request 解锁职位请求
    /// </summary>
    public void UnlockJobRequest(int jobId)
    {
        c2s_hero_job_unlock_request unlockMsg = new c2s_hero_job_unlock_request();
        unlockMsg.jobid = (uint)jobId;
        byte[] msg = Serialize.GetProtocolBuffer<c2s_hero_job_unlock_request>(unlockMsg);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_hero_job_unlock_request, msg, UnlockJobResponse);
    }

    /// <summary>
    /// c2s_hero_job_unlock_request 解锁职位请求回调
    /// </summary>
    private void UnlockJobResponse(byte[] msg)
    {
        s2c_hero_job_unlock_response response = Serialize.Gamelogic_Deserialize<s2c_hero_job_unlock_response>(msg);
        // A failure here is only logged, with no dialog, unlike SetHeroJobResponse.
        if (response.error_id == 0)
        {
            int pos = jobInfos.FindIndex(x=>x.type == response.jobid);
            if (pos != -1)
            {
                PlayerJobInfo temInfo = jobInfos[pos];
                // An unlock sets state to 1, and the entry is written back to its slot.
                temInfo.state = 1;
                jobInfos[pos] = temInfo;
            }
            
            EventMgr.Instance.DispatchEvent(new CoreEvent<uint>(ECoreEventType.Job_Unlock, response.jobid));
        }
        else
        {
            Debug.LogError("Unlock Job Request error id" + response.error_id);
        }
    }

    /// <summary>
    /// c2s_set_herojob_request 设置英雄职位
    /// </summary>
    public void SetHeroJobRequest(uint jobId, uint heroId)
    {
        byte[] msg = null;
        c2s_set_herojob_request joMsg = new c2s_set_herojob_request();
        joMsg.heroid = heroId;
        // The job id is sent as jobpos. The reply echoes jobpos and heroid, and the echoed values,
        // not these arguments, update the list.
        joMsg.jobpos = jobId;
        msg = Serialize.GetProtocolBuffer<c2s_set_herojob_request>(joMsg);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_set_herojob_request, msg, SetHeroJobResponse);
    }
    
    /// <summary>
    /// c2s_set_herojob_request SetHeroJobRequest 设置英雄职位 回调
    /// </summary>
    private void SetHeroJobResponse(byte[] msg)
    {
        s2c_set_herojob_response responseMsg = Serialize.Gamelogic_Deserialize<s2c_set_herojob_response>(msg);

        if (responseMsg.error_id == 0)
        {
            // The notice is shown before the list changes. After the event, HeroMgr is asked to
            // fetch hero data again.
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_21"));
            PlayerJobInfo pji = jobInfos.Find(x=>x.type == responseMsg.jobpos);
            if(pji != null)
            {
                // Assigning a hero also sets the job's state to 1, as an unlock does.
                pji.heroID = responseMsg.heroid;
                pji.state = 1;
            }
            
            EventMgr.Instance.DispatchEvent(new CoreEvent<uint>(ECoreEventType.Job_Distribute, responseMsg.jobpos));

            HeroMgr.Instance.Send_c2s_get_hero_request();
        }
        else
        {

            UIMgr.Instance.PopupDialog(null, responseMsg.error_id);
        }
    }
    
    #endregion

    #region 发送一个请求,
    /// <summary>
    /// 订阅职位事件
    /// </summary>
    public void SyncJobRequest()
    {
        c2s_hero_job_info_request joMsg = new c2s_hero_job_info_request();

        joMsg.user_id = (uint)DataMgr.Instance.UserData.UserID;

        byte[] msg = Serialize.GetProtocolBuffer<c2s_hero_job_info_request>(joMsg);

        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_hero_job_info_request, msg, SyncJobResponse);
    }
    #endregion

    private void SyncJobResponse(byte[] msg)
    {
        s2c_hero_job_info_response responseMsg = Serialize.Gamelogic_Deserialize<s2c_hero_job_info_response>(msg);

        if (responseMsg.error_id == 0)
        {
            jobInfos.Clear();
            // The reply's list becomes jobInfos itself; on failure the previous list stays.
            jobInfos = responseMsg.jobInfoList;
        }
        else
        {
            Debug.LogError("Sync Job Request error id" + responseMsg.error_id);
        }

    }

    /// <summary>
    /// 获取主城内部的任职信息
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, PlayerJobInfo> GetCityJob()
    {
        Dictionary<int, PlayerJobInfo> infos = new Dictionary<int, PlayerJobInfo>();
        if (jobInfos.Count > 0)
        {
            // Keyed by type cast to int, so a later entry with the same type replaces an earlier
            // one. A new map is built on every call, and an empty list gives an empty map.
            for (int i = 0, len = jobInfos.Count; i < len; i++)
            {
                PlayerJobInfo info = jobInfos[i];
                infos[(int)info.type] = info;
            }
        }
        return infos;
    }
}
