/*
 * Builds the construction menu from the "city_building" config table. RechangeData sorts the table
 * into three dictionaries, each keyed by row key and holding the icon sprite name. CreatBuildIcon
 * then instantiates one BuildIcon per entry into its group's grid, and CheckBuildIsCreat tints and
 * counts each icon from the current castle's buildings. InstContent runs the two steps in this
 * order because CreatBuildIcon only reads the dictionaries that RechangeData fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildInfoView : MonoBehaviour 
{
    public GameObject TopPart_TopGrid;
    public GameObject TopPart_bottomGrid;
    public GameObject Bottom_Grid;
    public GameObject m_BuildIcon;

    /// <summary>
    /// Maps a buildingtype value to the key of the first table row seen with that type; rows
    /// enumerated later with the same type are ignored.
    /// </summary>
    private Dictionary<int, string> BuildIDByType = new Dictionary<int, string>();
    //建造建筑中的建筑，区分种族

    private Dictionary<int, string> OutsideType = new Dictionary<int, string>();
    //Outside==0,ShowNum==0
    private Dictionary<int, string> OutsideType_multi = new Dictionary<int, string>();

    //Outside==0,ShowNum==1
    private Dictionary<int, string> InutsideByType = new Dictionary<int, string>();
    //Outside==1

    public void InstContent()
    {
        RechangeData();
        CreatBuildIcon();
    }
    public void RechangeData()
    {
        // Clearing first lets this run again without Add throwing on keys left from an earlier
        // run.
        BuildIDByType.Clear();
        OutsideType.Clear();
        OutsideType_multi.Clear();
        InutsideByType.Clear();
        //开始分类
        foreach (KeyValuePair<string, Dictionary<string, string>> _BuildID in ConfigMgr.Instance.getTable("city_building"))
        {
            int type = int.Parse(_BuildID.Value["buildingtype"]);
            if (BuildIDByType.ContainsKey(type))
            {
            }
            else { BuildIDByType.Add(type, _BuildID.Key); }
        }

        foreach (KeyValuePair<int, string> tp in BuildIDByType)
        {
            // Every lookup goes through the one representative row, so outside, maxnum, race and
            // icon all come from a single row per building type.
            int isoutside = int.Parse(ConfigMgr.Instance.getTable("city_building")[tp.Value]["outside"]);
            int  isshow = int.Parse(ConfigMgr.Instance.getTable("city_building")[tp.Value]["maxnum"]);
            // The dictionaries are keyed by the parsed row key, not by buildingtype;
            // CreatBuildIcon turns it back into a string to reach the same row.
            int type = int.Parse(tp.Value);
            string icon = ConfigMgr.Instance.getTable("city_building")[tp.Value]["icon"];
            
            int _race = int.Parse(ConfigMgr.Instance.getTable("city_building")[tp.Value]["race"]);
            if (isoutside == 0)
            {
                // A maxnum of 1 goes to OutsideType only if race is 0 or equals the current
                // castle's race; any other maxnum lands in OutsideType_multi whatever its race.
                if (isshow == 1)
                {
                    if (_race == 0)
                    {
                        OutsideType.Add(type, icon);

                    }
                    else if (_race == (int)DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Race)
                    {
                        OutsideType.Add(type, icon);
                    }
                }
                else
                {
                    OutsideType_multi.Add(type, icon);

                }
            }
            // An outside value other than 0 or 1 puts the row in no group, so it gets no icon.
            if (isoutside == 1)
            {
                InutsideByType.Add(type, icon);

            }
        }
    }
    /// <summary>
    /// 生成建筑UI
    /// </summary>
    public void CreatBuildIcon()
    {
        foreach (KeyValuePair<int, string> tp in OutsideType)
        {
            GameObject temp = Instantiate(m_BuildIcon) as GameObject;
            // Assigning transform.parent keeps the prefab's world transform, so local position and
            // scale are reset to put the icon at the grid's origin at unit size.
            temp.transform.parent = TopPart_TopGrid.transform;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            string name = ConfigMgr.Instance.getTable("city_building")[tp.Key.ToString()]["key_name"];
            BuildIcon tempBI = temp.GetComponent<BuildIcon>();
            tempBI.SetIconSp(tp.Value,false,I18N.T(name));
            // buildType is set after SetIconSp; the press handler reads it only later, when the
            // player touches the icon.
            int buildType = int.Parse(ConfigMgr.Instance.getTable("city_building")[tp.Key.ToString()]["buildingtype"]);
            tempBI.buildType = buildType;
            // The single-build group shows no count; the other two groups pass true so the count
            // label appears once a building of the type exists.
            CheckBuildIsCreat(tempBI,false);
        }
        foreach (KeyValuePair<int, string> tp in OutsideType_multi)
        {
            GameObject temp = Instantiate(m_BuildIcon) as GameObject;
            temp.transform.parent = TopPart_bottomGrid.transform;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            string name = ConfigMgr.Instance.getTable("city_building")[tp.Key.ToString()]["key_name"];
            BuildIcon tempBI = temp.GetComponent<BuildIcon>();
            tempBI.SetIconSp(tp.Value, false, I18N.T(name));
            int buildType = int.Parse(ConfigMgr.Instance.getTable("city_building")[tp.Key.ToString()]["buildingtype"]);
            tempBI.buildType = buildType;
            CheckBuildIsCreat(tempBI,true);
        }
        foreach (KeyValuePair<int, string> tp in InutsideByType)
        {
            GameObject temp = Instantiate(m_BuildIcon) as GameObject;
            temp.transform.parent = Bottom_Grid.transform;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            string name = ConfigMgr.Instance.getTable("city_building")[tp.Key.ToString()]["key_name"];
            BuildIcon tempBI = temp.GetComponent<BuildIcon>();
            tempBI.SetIconSp(tp.Value, false, I18N.T(name));
            int buildType = int.Parse(ConfigMgr.Instance.getTable("city_building")[tp.Key.ToString()]["buildingtype"]);
            tempBI.buildType = buildType;
            CheckBuildIsCreat(tempBI,true);
        }
    }
    /// <summary>
    /// 这个是调整建筑建造类型的
    /// </summary>
    private void CheckBuildIsCreat(BuildIcon tempBI,bool isShowNUM)
    {
        // For each building of the current castle, the icon receives that building's type and the
        // count of its type, and setSpritColor ignores types that don't match. Example: a castle
        // with three buildings of this icon's type calls it three times with 3, leaving the icon
        // white and showing "3".
        List<CityBuildInfo> listBuild = DataMgr.Instance.GetCityBuildList(TownHallMgr.Instance.Castle.GUID);
        for(int i=0;i<listBuild.Count;i++)
        {
            int BuildIconNumber = DataMgr.Instance.GetCityBuildCountByType(TownHallMgr.Instance.Castle.GUID, listBuild[i].BuildType);
            tempBI.setSpritColor((int)listBuild[i].BuildType,isShowNUM, BuildIconNumber);
        }
    }
}
