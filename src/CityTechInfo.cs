/*
 * Holds one research entry's state. The three-argument constructor reads PosNum and Level from the
 * "Research" config table by tech id, and UpdateInfo copies server state onto an existing
 * instance.
 */
using UnityEngine;

public class CityTechInfo
{
    public int ID;

    public int PosNum;

    public int Level;
    //当前正在研究的城池
    public uint ReseCity;
    //当前正在研究的状态  0 未研究
    public int ReseState;

    public CityTechInfo()
    {

    }

    public CityTechInfo(int techID, uint cityId, int state)
    {
        ID = techID;
        ReseCity = cityId;
        ReseState = state;

        PosNum = int.Parse(ConfigMgr.Instance.getValue(techID, "position", "Research"));
        Level = int.Parse(ConfigMgr.Instance.getValue(techID, "level", "Research"));
    }

    /// <summary>
    /// PosNum is not copied, so it keeps the value this instance already had.
    /// </summary>
    public void UpdateInfo(CityTechInfo cInfo)
    {
        ID = cInfo.ID;
        Level = cInfo.Level;
        ReseCity = cInfo.ReseCity;
        ReseState = cInfo.ReseState;
    }
}
