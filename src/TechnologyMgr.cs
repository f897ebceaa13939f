/*
 * Caches city technology info in two maps, one keyed by position number and one by technology id.
 * It also answers whether a Research config entry counts as developed by comparing it with the
 * cached level at its position.
 */
using System.Collections.Generic;
using UnityEngine;

public class TechnologyMgr
{
    public Dictionary<int,CityTechInfo> CityTechnology = new Dictionary<int,CityTechInfo>();           //Pos-技术信息
    public Dictionary<int, CityTechInfo> cityTechnology = new Dictionary<int, CityTechInfo>();

    public TechnologyMgr()
    {

    }
    /// <summary>
    /// 添加城市科技信息
    /// </summary>
    /// <param name="tInfo"></param>
    public void AddTechInfo(CityTechInfo tInfo)
    {
        // An existing position entry is updated in place through UpdateInfo, while the id map
        // always stores the passed object, so the two maps can hold different objects for the same
        // tech.
        if (CityTechnology.ContainsKey(tInfo.PosNum))
        {
            CityTechnology[tInfo.PosNum].UpdateInfo(tInfo);
        }
        else
        {
            CityTechnology.Add(tInfo.PosNum, tInfo);
        }
        cityTechnology[tInfo.ID] = tInfo;
    }
    /// <summary>
    /// 获取posNum下的城市科技信息
    /// </summary>
    /// <param name="posNum"></param>
    /// <returns></returns>
    public CityTechInfo GetCityTechInfo(int posNum)
    {
        CityTechInfo cti = null;
        // Position 0 returns null even if an entry under key 0 was stored.
        if (posNum != 0 && CityTechnology.ContainsKey(posNum))
        {
            cti = CityTechnology[posNum];
        }
        return cti;
    }

    public CityTechInfo GetCityTechInfoById(int techId)
    {
        CityTechInfo cti = null;
        cityTechnology.TryGetValue(techId, out cti);
        return cti;
    }
    /// <summary>
    /// 刷新当前科技状态，然后打开数据界面
    /// </summary>
    public void RefreshCurTechInfo()
    {
        // showPop is raised before sending, so it is already set when the technology info reply is
        // handled.
        NetMgr.Instance.UINetCastleMsg.showPop = true;
        NetMgr.Instance.UINetCastleMsg.Send_Get_TechnologyInfo_Request(DataMgr.Instance.UserData.UserID);
    }

    /// <summary>
    /// 已开发的科技
    /// </summary>
    /// <param name="techId"></param>
    /// <returns>true -- 已开发</returns>
    public bool IsDevelopedTech(int techId)
    {
        bool flag = false;
        // 判断已开发的科技
        int posId = int.Parse(ConfigMgr.Instance.getValue((techId), "position", "Research"));
        int idxLv = int.Parse(ConfigMgr.Instance.getValue(techId, "level", "Research"));
        // With a cached Level of 3, ReseState 0 counts only levels 1 and 2 as developed, while any
        // other ReseState counts level 3 as well. A position with no cached entry is never
        // developed.
        if (CityTechnology.ContainsKey(posId))
        {
            if (CityTechnology[posId].ReseState == 0)
            {
                if (idxLv < CityTechnology[posId].Level)
                {
                    flag = true;
                }
            }
            else if (idxLv <= CityTechnology[posId].Level)
            {
                flag = true;
            }
        }
        return flag;
    }
}
