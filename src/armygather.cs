/*
 * Shows a castle's army as a parade of emblem squares on a 25-slot diagonal grid, plus a flag.
 * Awake fills the slot table and subscribes to training, army-info and walk-complete events, and
 * Start waits for the scene-tag UI page before cloning its flag. Each rebuild runs CopyInfo, which
 * sums soldier counts per army type for the current castle into curCastle. StartCreatArmymatrix
 * then turns those sums into a square count per type, capped at 25, destroys the old squares and
 * clones one emblem per slot. OnDestroy removes the event handlers, the squares and the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using proto.new_message;

public class armygather : MonoBehaviour
{

    //军队的布局
    public List<Vctor2> armycoordGroup = new List<Vctor2>();

    //上一个坐标
    private Vctor2 OldCoord;

    //布局的间隔量
    private int linevalue = 8;
    /// <summary>
    /// World spacing between slots: the grid x times linevalue is added to world x, and the grid y
    /// times listvalue to world z.
    /// </summary>
    private int listvalue = 8;

    //步兵精灵
    private string Infantry = "Infantry";
    //弓兵精灵
    private string Archer = "Archer";
    //骑兵精灵
    private string Cavalry = "Cavalry";
    //攻城器械
    private string Catapult = "Catapult";
    //军队数组
    private List<GameObject> m_armyGrou = new List<GameObject>();
    //玩家上CASTLE军队徽记
    private Dictionary<armyType, int> curCastle = new Dictionary<armyType, int>();
    //当前军队每种徽记所需要建的数量
    private Dictionary<armyType, int> CountByType = new Dictionary<armyType, int>();
    //排序
    private SortedDictionary<armyType, int> SortCountByType = new SortedDictionary<armyType, int>();
    private SortedDictionary<armyType, int> SortCountByTypeCopy = new SortedDictionary<armyType, int>();
    //缓存
    public Dictionary<uint, Transform> AllCityParentGroup = new Dictionary<uint, Transform>();

    public List<Transform> TargetPosGroup = new List<Transform>();

    /// <summary>
    /// In small-army mode, each emblem stands for up to 500 soldiers of one type.
    /// </summary>
    private const int lesserTypeMax = 500;
    /// <summary>
    /// Number of emblem slots, equal to the 25 entries AddArmyCoordDic adds.
    /// </summary>
    private const int maxMatrix = 25;



    public Transform flagPoint;
    public Transform armyfirstPoint;

    //军队的父层(第一栏)
    public Transform modleParent_one;
    //军队的父层(第二栏)
    public Transform modleParent_se;
    //军队的父层(第三栏)
    public Transform modleParent_th;


    private GameObject flagGo;

    public List<Transform> PosStart = new List<Transform>();
    /// <summary>
    /// 统计军队是否已经重新生成完毕,训练的时候导致重生成
    /// </summary>
    public bool TrainIngIscomplete { get; private set; }
    /// <summary>
    /// 为了讲武堂不重新创建
    /// </summary>
    public bool DontUptateMatrix { get; set; }



    /// <summary>
    /// Set in Awake; OnDestroy does not reset it.
    /// </summary>
    public static armygather Instance { get; private set; }
    private void Awake()
    {
        Instance = this;
        AddArmyCoordDic();
        // These handlers are removed again in OnDestroy.
        EventSysteam.TrainingComplete += TrainingComplete;
        EventSysteam.ArmyInfo_Response += RechangeArmyInfo;
        EventSysteam.ArmywalkComplate += ArmywalkComplateFunc;
    }


    void Start()
    { 
        StartCoroutine(CreatFlag());
    }
    IEnumerator CreatFlag()
    {
        // Waits one frame at a time until the UI manager, the scene-tag page and its object all
        // exist, because the flag is cloned from that page.
        while(null==UIMgr.Instance|| UIMgr.Instance.GetPage(EUIPage.UI_SceneTag)==null||UIMgr.Instance.GetPage(EUIPage.UI_SceneTag).UIGo==null)
        {
            yield return null;
        }

        // Removes a flag left from an earlier run before cloning a new one.
        DestroyFlag();
        Log.DTag("march", "创建内城旗帜");
        GameObject armyflag = (UIMgr.Instance.GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("armyflag")).gameObject;

        if (armyflag != null)
        {
            flagGo = Instantiate(armyflag) as GameObject;
            if (flagGo == null)
            {
                Log.ETag("march", "旗帜克隆失败");
                yield break;
            }
            // Parents the clone under the CityArmy node, then moves it to flagPoint's world
            // position.
            flagGo.SetGridChild( UIMgr.Instance.SceneTagRoot.Find("CityArmy"),
                                 50, Vector3.zero, Quaternion.Euler(45, 0, 0),true);
            flagGo.transform.position = flagPoint.position;
        }
        else
        {
            Log.ETag("march", "在{0}中没有找到{1}","UI_SceneTag","armyflag");
        }
    }

    public void OnDestroy()
    {
        EventSysteam.TrainingComplete -= TrainingComplete;
        EventSysteam.ArmyInfo_Response -= RechangeArmyInfo;
        EventSysteam.ArmywalkComplate -= ArmywalkComplateFunc;
        DestroyArmy();
        DestroyFlag();
    }


    void DestroyFlag()
    {
        if(flagGo)
        {
            // Removed immediately, so the old flag is already gone when a replacement is cloned.
            GameObject.DestroyImmediate(flagGo);
            flagGo = null;
        }
    }




    private void TrainingComplete(int TypeID)
    {
        // Set before the rebuild; ArmywalkComplateFunc clears it at the end of the same call.
        TrainIngIscomplete = true;
        reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();
        uint key = (uint)TypeID;
        string str = ConfigMgr.Instance.getValue(key, "type", "fight_arms");
        // The first character of the unit's fight_arms type string is the army type number.
        string type = str.Substring(0, 1);
        armyType id = (armyType)int.Parse(type);
        ArmywalkComplateFunc(0, id);
    }





    //添加行列值
    void AddArmyCoordDic()
    {
        // Fills five rows of five slots. Row r starts at (-r,-r) and steps +1 on x and -1 on y, so
        // slot 0 is (0,0), slot 5 is (-1,-1) and slot 24 is (0,-8). Slot order decides which
        // positions fill first.
        Vctor2 v1 = new Vctor2();
        v1.x = 0; v1.y = 0;
        armycoordGroup.Add(v1);
        Vctor2 v2 = new Vctor2();
        v2.x = 1; v2.y = -1;
        armycoordGroup.Add(v2);
        Vctor2 v3 = new Vctor2();
        v3.x = 2; v3.y = -2;
        armycoordGroup.Add(v3);
        Vctor2 v4 = new Vctor2();
        v4.x = 3; v4.y = -3;
        armycoordGroup.Add(v4);
        Vctor2 v5 = new Vctor2();
        v5.x = 4; v5.y = -4;
        armycoordGroup.Add(v5);

        Vctor2 v6 = new Vctor2();
        v6.x = -1; v6.y = -1;
        armycoordGroup.Add(v6);
        Vctor2 v7 = new Vctor2();
        v7.x = 0; v7.y = -2;
        armycoordGroup.Add(v7);
        Vctor2 v8 = new Vctor2();
        v8.x = 1; v8.y = -3;
        armycoordGroup.Add(v8);
        Vctor2 v9 = new Vctor2();
        v9.x = 2; v9.y = -4;
        armycoordGroup.Add(v9);
        Vctor2 v10 = new Vctor2();
        v10.x = 3; v10.y = -5;
        armycoordGroup.Add(v10);

        Vctor2 v11 = new Vctor2();
        v11.x = -2; v11.y = -2;
        armycoordGroup.Add(v11);
        Vctor2 v12 = new Vctor2();
        v12.x = -1; v12.y = -3;
        armycoordGroup.Add(v12);
        Vctor2 v13 = new Vctor2();
        v13.x = 0; v13.y = -4;
        armycoordGroup.Add(v13);
        Vctor2 v14 = new Vctor2();
        v14.x = 1; v14.y = -5;
        armycoordGroup.Add(v14);
        Vctor2 v15 = new Vctor2();
        v15.x = 2; v15.y = -6;
        armycoordGroup.Add(v15);

        Vctor2 v16 = new Vctor2();
        v16.x = -3; v16.y = -3;
        armycoordGroup.Add(v16);
        Vctor2 v17 = new Vctor2();
        v17.x = -2; v17.y = -4;
        armycoordGroup.Add(v17);
        Vctor2 v18 = new Vctor2();
        v18.x = -1; v18.y = -5;
        armycoordGroup.Add(v18);
        Vctor2 v19 = new Vctor2();
        v19.x = 0; v19.y = -6;
        armycoordGroup.Add(v19);
        Vctor2 v20 = new Vctor2();
        v20.x = 1; v20.y = -7;
        armycoordGroup.Add(v20);

        Vctor2 v21 = new Vctor2();
        v21.x = -4; v21.y = -4;
        armycoordGroup.Add(v21);
        Vctor2 v22= new Vctor2();
        v22.x = -3; v22.y = -5;
        armycoordGroup.Add(v22);
        Vctor2 v23 = new Vctor2();
        v23.x = -2; v23.y = -6;
        armycoordGroup.Add(v23);
        Vctor2 v24 = new Vctor2();
        v24.x = -1; v24.y = -7;
        armycoordGroup.Add(v24);
        Vctor2 v25 = new Vctor2();
        v25.x = 0; v25.y = -8;
        armycoordGroup.Add(v25);

        Log.DTag("march", "添加阅兵坐标数组");
    }
    //销毁军队
    private void DestroyArmy()
    {
        // Destroy takes effect at the end of the frame, but the list is emptied at once so the
        // next batch starts empty.
        foreach (var item in m_armyGrou)
        {
            GameObject.Destroy(item);
        }
        m_armyGrou.Clear();
    }
    //生成徽记方阵
    public void  CreatArmymatrix(armyType armytype, int line, int list)
    {
        // Returns without creating a square if the page, its object or the armymatrix template is
        // missing.
        UIData data = UIMgr.Instance.GetPage(EUIPage.UI_SceneTag);
        if (data == null)
        {
            return;
        }
        if (data.UIGo==null)
        {
            return;
        }
        Transform tran = (data.UIGo.transform.FindChild("armymatrix"));
        if (tran == null)
        {
            return;
        }
        GameObject armymatrix = tran.gameObject;

        if (armymatrix != null) 
        {
            GameObject army = Instantiate(armymatrix) as GameObject;
            army.SetGridChild(UIMgr.Instance.SceneTagRoot.Find("CityArmy"),
                                         50, Vector3.zero, Quaternion.Euler(45, 0, 0), true);
            // For example, slot (2,-4) lands 16 along world x and -32 along world z from
            // armyfirstPoint.
            army.transform.position = new Vector3(armyfirstPoint.position.x + line * linevalue, armyfirstPoint.position.y, armyfirstPoint.position.z + list * listvalue);
           
            if (armytype == armyType.near_soldier) 
            {
                army.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = Infantry;
            }
            else if (armytype == armyType.far_bow)
            {
                army.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = Archer;
            }
            else if (armytype == armyType.near_Knight)
            {
                army.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = Cavalry;
            }
            else if (armytype == armyType.far_Siege)
            {
                army.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = Catapult;
            }
            else { Debug.LogError("armytype="+armytype); }
            m_armyGrou.Add(army);
        }
    }
    //重新拼接数据
    public void RechangeArmyInfo(internal_operate_type currentType)
    {
       
        // Rebuilds only when the current castle has army info and the operation is not army
        // creation.
        if (reserveServiceMgr.Instance.CastleArmyInfoDic.ContainsKey((int)DataMgr.CCastleGuid))
        {
            if (currentType!= internal_operate_type.internal_operate_type_create_army)
            {
                Log.DTag("march", "非训练类型,全部正常执行,类型为:", currentType.ToString());
                CopyInfo();
                StartCreatArmymatrix();
            }
        }
        else
        {
            Log.ETag("march", "没有找到城堡信息,城堡ID:{0}",(int) DataMgr.CCastleGuid);
        }
    }
    //拷贝数据
    void CopyInfo()
    {
        Log.DTag("march", "拷贝当前城市:{0}军队种类数量：{1}",
            DataMgr.CCastleGuid, reserveServiceMgr.Instance.CastleArmyInfoDic[(int)  DataMgr.CCastleGuid].army_InfoGroup.Count);
        curCastle.Clear();
        List<army_num_info> armygroup = reserveServiceMgr.Instance.CastleArmyInfoDic[(int)  DataMgr.CCastleGuid].army_InfoGroup;
        for (int i = 0,size= armygroup.Count; i <size ; i++)
        {
            army_num_info data = armygroup[i];
            Log.DTag("march", "军队种类ID:{0},种类数量:{1}",data.config_id,data.normal_count);
            // Values outside 1 to 5 are logged and skipped, and several config ids of the same
            // type add into one total. A non-digit first character makes int.Parse throw.
            int ret_num = int.Parse(ConfigMgr.Instance.getValue(data.config_id, "type", "fight_arms").Substring(0, 1));
            if (ret_num < 1 || ret_num > 5)
            {
                Log.ETag("march", "未知类型:" + ret_num);
                continue;
            }
            armyType key = (armyType) ret_num;
            if(curCastle.ContainsKey(key))
            {
                curCastle[key] += data.normal_count;
            }
            else
            {
                curCastle[key] = data.normal_count;
            }
        }
    }
    //拼图逻辑
    void StartCreatArmymatrix()
    {
        Log.DTag("march", "开始创建城内阅兵方正,城堡ID：{0}",DataMgr.CCastleGuid);
        int all = 0;
        //先清空
        CountByType.Clear();
        List<KeyValuePair<armyType, int>> list = curCastle.ToList();
        // Orders types by soldier count, smallest first; the 25-square cap below is checked in
        // this order.
        list.Sort((item1, item2) => { return item1.Value.CompareTo(item2.Value); });

        //使用凑够500的逻辑
        if (reserveServiceMgr.Instance. CastleArmyCountDic[(int)DataMgr.CCastleGuid] <= 500 * 25)
        {
            Log.DTag("march", "军队人数不超过{0},总数为:{1}", 500 * 25, reserveServiceMgr.Instance.CastleArmyCountDic[(int)DataMgr.CCastleGuid]);
            int ret = 0;
            int all2 = 0;
            foreach (var keyvalue in list)
            {
                ret = (int)(keyvalue.Value / lesserTypeMax);
                int yu = keyvalue.Value % lesserTypeMax;
                if (yu > 0)
                {
                    ret += 1;
                }
                // If this type's squares would pass 25, it gets only what is left of 25 after the
                // running total.
                if (all2 + ret > maxMatrix)
                {
                    ret = maxMatrix - all2;
                }
                else
                {
                    all2 += ret;
                }
                CountByType.Add(keyvalue.Key, ret);
            }
        }
        else//使用平均数逻辑
        {
            Log.DTag("march", "军队人数超过{0},总数为:{1}", 500 * 25, reserveServiceMgr.Instance.CastleArmyCountDic[(int)DataMgr.CCastleGuid]);
            // Over 12,500 soldiers: each square stands for the total divided by 25, which is at
            // least 500 here, so the divisor is never zero. With 20,000 soldiers a square is 800,
            // and a type with 5,000 gets 6 plus 1 for the 200 left over, so 7.
            int ret2 = (int)(reserveServiceMgr.Instance. CastleArmyCountDic[(int)DataMgr.CCastleGuid] / maxMatrix);
            int ret3 = 0;
            int all2 = 0;
            foreach (var keyvalue in    list)
            {
                ret3 = (int)(keyvalue.Value /ret2);
                int yu = keyvalue.Value % ret2;
                if (yu > 0)
                {
                    ret3 += 1;
                }
                if (all2 + ret3 > maxMatrix)
                {
                    ret3 = maxMatrix - all2;
                }
                else
                {
                    all2 += ret3;
                }
                CountByType.Add(keyvalue.Key, ret3);
            }
        }
        SortCountByType.Clear();
        SortCountByTypeCopy.Clear();
        // Re-keyed into a SortedDictionary so squares are laid out in army type order, not count
        // order.
        foreach (var keyvalue in CountByType)
        {
            SortCountByType[keyvalue.Key] = keyvalue.Value;
        }
        // Old squares are removed only after the new counts are ready.
        DestroyArmy();
        foreach (var keyvalue in SortCountByType)
        {
            SortCountByTypeCopy.Add(keyvalue.Key, keyvalue.Value);

            // all is the next free slot. A first type with 3 squares takes slots 0 to 2, and the
            // next with 4 takes 3 to 6. A type that would run past the 25 slots fills to the end,
            // and later types then get none because all is past the last slot.
            if (keyvalue.Value + all >= armycoordGroup.Count)
            {
                for (int i = all; i < armycoordGroup.Count; i++)
                {
                    CreatArmymatrix(keyvalue.Key, armycoordGroup[i].x, armycoordGroup[i].y);
                }
            }
            else
            {
                for (int i = all; i < keyvalue.Value + all; i++)
                {
                    CreatArmymatrix(keyvalue.Key, armycoordGroup[i].x, armycoordGroup[i].y);
                }
            }
            all += keyvalue.Value;
        }
    }
    //军队行走下来 
    void ArmywalkComplateFunc(int WalkSqeID, armyType type)
    {
        // Rebuilds from the castle's stored counts, then clears TrainIngIscomplete.
        CopyInfo();
        StartCreatArmymatrix();
        TrainIngIscomplete = false;
    }

}
