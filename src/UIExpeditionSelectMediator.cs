/*
 * Builds one shared list of possible march origins for a target tile. The current castle comes
 * first, then each stationed march in the castle's march queue, each with its distance in
 * kilometres to the target. ParseFromResp reuses a single static instance and clears its list on
 * every call after the first, so a previously returned reference sees the new contents.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIExpeditionSelectMediator
{
    private static UIExpeditionSelectMediator _this;
    private List<ExpeditionData> _list;

    private UIExpeditionSelectMediator()
    {
        _list = new List<ExpeditionData>();
    }

    public List<ExpeditionData> Datas
    {
        get { return _list; }
    }

    public static UIExpeditionSelectMediator ParseFromResp(march_pre_info pInfo)
    {
        if (_this == null)
        {
            _this = new UIExpeditionSelectMediator();
        }
        else
        {
            _this._list.Clear();
        }
        UserCastleInfo curInfo = DataMgr.Instance.GetCurCastleInfo();
        Vector3 pos1 = KindomSceneMgr.Instance.GetLandPositionByXY(curInfo.PosX, curInfo.PosY);
        Vector3 pos2 = KindomSceneMgr.Instance.GetLandPositionByXY(pInfo.Pos_X, pInfo.Pos_Y);
        // The castle entry carries a blank marchinfo, unlike the stationed entries, which carry
        // their real march.
        _this._list.Add(
            new ExpeditionData()
            {
                Pos = new Vctor3((int)curInfo.KingID, curInfo.PosX, curInfo.PosY),
                Distance = UIUsefulTool.GetKilometreBetweenPos(pos1, pos2),
                MarchInfo = new marchinfo()
            }
            );
        Dictionary<ulong, BarInfo>.ValueCollection values =
            curInfo.GetTimeQueue(TimeQueueType.March).UIBars.Values;
        foreach (BarInfo item in values)
        {
            marchinfo info = item.MarchBarInfo;
            // Only stationed marches are added. Their distance is measured from the tile they
            // occupy.
            if (info.MType == march_Type.station_stay)
            {
                pos1 = KindomSceneMgr.Instance.GetLandPositionByXY(info.TargetX, info.TargetY);
                pos2 = KindomSceneMgr.Instance.GetLandPositionByXY(pInfo.Pos_X, pInfo.Pos_Y);
                _this._list.Add(
                    new ExpeditionData()
                    {
                        MarchInfo = info,
                        Distance = UIUsefulTool.GetKilometreBetweenPos(pos1, pos2),
                        Pos = new Vctor3((int)info.Kingdom_id, info.TargetX, info.TargetY)
                    });
            }
        }
        return _this;
    }

    public class ExpeditionData
    {
        public marchinfo MarchInfo;
        public Vctor3 Pos;
        public int Distance;
    }
}
