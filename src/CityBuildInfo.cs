/*
 * Holds the runtime state of one city building: its config id, land, type, level, outside flag,
 * state and scene objects. The constructor and UpdateInfo read type, level and outside flag from
 * the building's city_building row; UpdateInfo also asks DataMgr to refresh the upgrade state of
 * all lands. CheckBuildUp decides whether the next level can be started. It checks state, max
 * level and the build and demolish queues, then reads the row at BuildID + 1 and checks each
 * requirement column. RefreshUpSpriteState stores that result in isUp and shows or hides UpTagObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityBuildInfo
{
    public int BuildID;
    public int LandID;
    public BuildingType BuildType;
    public int BuildLv;
    public bool IsOutside;
    public buildState State;
    public GameObject BuildObj;
    public GameObject LvTagObj;
    public GameObject UpTagObj;
    public bool isUp;

    /// <summary>
    /// Column order matters to CheckBuildUp. Index 0 is the castle level, 1 and 2 are prerequisite
    /// building ids, 3 and 4 are an item id and its count, and every index from 5 on is a resource
    /// held by the castle.
    /// </summary>
    private string[] ResItemNames = { "citylevel", "preb1", "preb2", "item", "itemnum", "food", "wood", "stone", "iron", "sliver" };

    public CityBuildInfo()
    {

    }

    public CityBuildInfo(int bId, int landId, buildState state)
    {
        BuildID = bId;
        LandID = landId;
        State = state;

        Dictionary<string, string> dic = ConfigMgr.Instance.getLine(bId, "city_building");
        if (dic != null)
        {
            
            BuildType = (BuildingType)int.Parse(dic["buildingtype"]);
            BuildLv = int.Parse(dic["level"]);
            // An outside value of 0 means inside, and any other number means outside.
            IsOutside = int.Parse(dic["outside"]) == 0 ? false : true;
        }
        else
        {
            Log.E("========获取表中行信息失败！ID:{0}  Table:{1}=========", bId, "city_building");
        }
    }

    public void UpdateInfo(int bId, buildState state)
    {
        BuildID = bId;
        State = state;

        Dictionary<string, string> dic = ConfigMgr.Instance.getLine(bId, "city_building");
        if (dic != null)
        {
            BuildType = (BuildingType)int.Parse(dic["buildingtype"]);
            BuildLv = int.Parse(dic["level"]);
            IsOutside = int.Parse(dic["outside"]) == 0 ? false : true;
            // Runs only when the row was found, after the fields have changed.
            DataMgr.Instance.RefreshAllLandUpState();
        }
        else
        {
            Log.E("========获取表中行信息失败！ID:{0}  Table:{1}=========",
                bId, "city_building");
        }
    }

    //检查升级条件是否满足
    public bool CheckBuildUp()
    {
        // Starts false, so when every requirement column of the next row is empty or "0" the
        // method returns false.
        bool check = false;
        // The loop runs once; each break jumps to the return with the current value of check.
        do
        {
            if (State != buildState.normal)// 建筑状态是否正常
            {
                break;
            }
            //数据获取
            Dictionary<string, Dictionary<string, string>> buildDic =
                ConfigMgr.Instance.getTable("city_building");
            UserCastleInfo info = DataMgr.Instance.GetCurCastleInfo();
            // The next level is read from the row whose id is one higher: BuildID 1005 reads row
            // "1006".
            int nId = BuildID + 1;

            Dictionary<string, string> buildConfig = ConfigMgr.Instance.getLine(BuildID, "city_building");
            string buildtype = buildConfig["buildingtype"];
            int maxLv = ConfigMgr.Instance.GetBuildMaxLv((BuildingType)int.Parse(buildtype));
            // 建筑最高等级
            if (BuildLv >= maxLv)
            {
                break;
            }

            // A full building queue or a full demolish queue blocks the upgrade.
            if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Building).HasOverMaxNum())
            {
                break;
            }

            if (DataMgr.Instance.GetCityTimeQueue(DataMgr.CCastleGuid, TimeQueueType.Delete_Build).HasOverMaxNum())
            {
                break;
            }

            for (int i = 0; i < ResItemNames.Length; i++)
            {
                string val = buildDic[nId.ToString()][ResItemNames[i]];
                //资源需求解析
                if (val != string.Empty && val != "0")
                {
                    
                    if (i == 0)  //增加城堡等级的要求：必须大于或等于于城堡当前等级，升级城堡的时候这里不需要判断
                    {
                        int need = int.Parse(val);
                        // With a need of 7 and a castle at level 6, check becomes false and the
                        // scan stops.
                        check = info.Level >= need ? true : false;
                        if (!check)
                        {
                            break;
                        }
                    }
                    else if (i == 1 || i == 2) //解析多级联动
                    {
                        int buildId = int.Parse(buildDic[val]["buildingtype"]); // 需要依赖的建筑类型
                        int lv = int.Parse(buildDic[val]["level"]);   // 需要依赖的建筑等级
                        CityBuildInfo build = DataMgr.Instance.GetHighestLvBuild((BuildingType)buildId);
                        // The highest building of the required type passes at the required level
                        // only in normal or destroy state, and in any state when it is higher. For
                        // a need of level 5, level 5 under construction fails and level 6 under
                        // construction passes.
                        check = build != null && (build.BuildLv >= lv && (build.State == buildState.normal || build.State == buildState.destroy) || build.BuildLv > lv);// buildState.Create状态的建筑也认为满足条件
                        if (!check)
                        {
                            break;
                        }
                    }
                    else if (i == 3) //解析物品ID
                    {
                        string item = buildDic[nId.ToString()][ResItemNames[i]];
                        if (item != "0")
                        {
                            // The count is read from the column after the item id.
                            long need = long.Parse(buildDic[nId.ToString()][ResItemNames[i + 1]]);
                            long have = ItemMgr.Instance.GetHaveCountByItemID_Bag(uint.Parse(item));
                            check = have < need ? false : true;
                            if (!check)
                            {
                                break;
                            }
                        }
                        // Skips the count column so it is not checked again as its own
                        // requirement.
                        i++;
                    }
                    else if (i > 4)
                    {
                        // Each resource column is compared with the amount the current castle
                        // holds.
                        long have = info.GetResNum(ResItemNames[i]);
                        long need = long.Parse(val);
                        check = have < need ? false : true;
                        if (!check)
                        {
                            break;
                        }
                    }
                }
            }
        } while (false);
        return check;
    }

    //刷新升级提示图标显示状态
    public void RefreshUpSpriteState()
    {
        isUp = CheckBuildUp();
        // Unity's bool check on the object is false for a missing or destroyed object, so isUp is
        // still stored when no tag object exists.
        if (UpTagObj)
        {
            UpTagObj.SetActive(isUp);
        }
    }
}
