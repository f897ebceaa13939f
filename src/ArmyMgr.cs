/*
 * Moves one march marker along a server-supplied path over time, then runs what happens when it
 * arrives. Init stores the march id and calls UpdateInfo. UpdateInfo reads the march record from
 * DataMgr, anchors the elapsed time to Time.time and starts the current segment through
 * DoStartMove. Each frame, StartMove interpolates the marker along one segment and writes the
 * remaining time back into the shared record. When a segment ends, it advances cur_Speedlist_count
 * and chains to the next one. On arrival, execute_Task either removes the marker at once or, for
 * attack-type events, waits 8 seconds before ShowMarch swaps it for the return march.
 */
using System.Collections;
using UnityEngine;

public class ArmyMgr : MonoBehaviour
{
    /// <summary>
    /// Used twice: as the offset from the first path point in GetTargetPos and as the "too far"
    /// threshold in TooFarAway.
    /// </summary>
    private const float distance = 5f;
    public bool isGotoTarget = false;

    private MarchTouch _touch;
    public MarchTouch Touch
    {
        get
        {
            return _touch;
        }
    }

    void Awake()
    {

        // If the child or its MarchTouch component is missing, the error is logged and Touch stays
        // null.
        Transform Collider = transform.FindChild("MarchCollider");
        if (Collider == null)
        {
            Log.E("Army模型中不包含MarchCollider");
            return;
        }
        _touch = Collider.GetComponent<MarchTouch>();
        if (_touch == null)
        {
            Log.E("MarchCollider中不包含MarchTouch组件");
        }
    }


    /** 记录行军队列的ID号 */
    private uint marchid;
    /** 记录开始计时的时间 */
    private float ts;
    /** 记录开始计时时已经过去的时间 */
    private int passed;
    /** 记录开始计时时已经行走了多少距离 */
    private int total_pre;
    /** 行军队列的持续时间 */
    private int totaltime;
    /** 无偏差的缩放倍率*/
    private float speed_times = 1f;
    /** 是否中断之前的移动协程 */
    private bool isBreakCoroutine = false;

    /** 记录是否到达目标城堡 */
    private bool isArrived_Tar = false;

    /// <summary>
    /// marchid must be set before UpdateInfo, because every lookup in marchingInfoDictionary is
    /// keyed by it.
    /// </summary>
    public void Init(uint id, bool isGo)
    {
        marchid = id;
        isGotoTarget = isGo;
        cPos.y = 150.5f;

        UpdateInfo();
    }

    /// <summary>
    /// 显示行军队列之前在当前路径所花去的时间，显示
    /// </summary>
    private void DoStartMove(int num)
    {
        // Once num reaches the Speedlist count no coroutine is started, so the marker stays where
        // the last segment left it.
        if (num < DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist.Count)
        {
            // The road scroll speed is given as three times the segment's march_speed.
            KindomSceneMgr.Instance.change_road_speed(marchid, DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[num].march_speed * 3, isGotoTarget);
            // This gives the seconds left on segment num, counted from ts: the segment's end time
            // (total_pre plus its marh_time) minus the time already passed. Example: segments of
            // 10 and 20 with the first done, so total_pre 10; with passed 14, this gives 20 + 10 -
            // 14 = 16.
            cur_lefttime = DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[num].marh_time + total_pre - passed;
            StartCoroutine(StartMove(num));
        }
    }

    private int cur_lefttime = 0;

    /// <summary>
    /// 更新行军队列的信息，在行军速度改变时会被调用
    /// </summary>
    public void UpdateInfo()
    {
        isBreakCoroutine = true;
        StopAllCoroutines();

        totaltime = DataMgr.Instance.marchingInfoDictionary[marchid].total_time;
        // passed is the seconds already marched. Anchoring it with ts means the elapsed time at
        // any later frame is Time.time - ts + passed.
        passed = totaltime - DataMgr.Instance.marchingInfoDictionary[marchid].left_time;
        ts = Time.time;

        total_pre = 0;
        // total_pre becomes the sum of marh_time over the finished segments, that is, the march
        // time at which the current segment began.
        for (int i = 0; i < DataMgr.Instance.marchingInfoDictionary[marchid].cur_Speedlist_count; i++)
        {
            total_pre += DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[i].marh_time;
        }

        isBreakCoroutine = false;
        DoStartMove(DataMgr.Instance.marchingInfoDictionary[marchid].cur_Speedlist_count);
    }

    /// <summary>
    /// 获取目标点的坐标
    /// </summary>
    private Vector3 GetTargetPos()
    {
        // Returns the point that lies distance units from Positionlist[0] toward Positionlist[1],
        // at the fixed height. It needs at least two points. If the two points are equal,
        // normalized is zero and the result is list[0].
        var list = DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist;
        Vector2 p2 = list[0];
        Vector2 center = (list[1] - list[0]).normalized;
        p2 += center * distance;
        cPos.x = p2.x;
        cPos.z = p2.y;
        cPos.y = 150.5f;
        return cPos;
    }

    /// <summary>
    /// 开始行军
    /// </summary>
    IEnumerator StartMove(int cur_count_)
    {
        // The segment needs index cur_count_ + 1, so the list must hold more than cur_count_ + 1
        // points; otherwise it logs and ends without moving the marker.
        if (DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist == null || DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist.Count < cur_count_ || DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist.Count <= (cur_count_ + 1))
        {
            Log.E("行军坐标不正确");
            yield break;
        }

        cur_start = new Vector2(DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist[cur_count_].x, DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist[cur_count_].y);
        cur_end = new Vector2(DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist[cur_count_ + 1].x, DataMgr.Instance.marchingInfoDictionary[marchid].Positionlist[cur_count_ + 1].y);

        // The loop runs once per frame while segment time remains, the march record still exists
        // and UpdateInfo has not interrupted it.
        while (cur_lefttime - (Time.time - ts) > 0 && DataMgr.Instance.marchingInfoDictionary.ContainsKey(marchid) && isBreakCoroutine == false)
        {
            base.transform.position = GetCurmarchPos(cur_count_, cur_lefttime - (Time.time - ts));
            // Stores the whole-second remaining time for other readers. Example: totaltime 100,
            // passed 14 and 3.6 s since ts give 100 - floor(17.6) = 83.
            DataMgr.Instance.marchingInfoDictionary[marchid].left_time = totaltime - Mathf.FloorToInt(Time.time - ts + passed);
            yield return null;
        }

        Log.DTag(GetType().Name, "当前路段行走完毕");

        if (!isBreakCoroutine && DataMgr.Instance.marchingInfoDictionary.ContainsKey(marchid))
        {
            // A remaining time of 1 second or less counts as the end of the march. A return march
            // is deleted here; an outgoing march does nothing on this path.
            if (DataMgr.Instance.marchingInfoDictionary[marchid].left_time <= 1)
            {
                if (isGotoTarget)
                {
                }
                else
                {
                    KindomSceneMgr.Instance.Delete_RoadArmy(marchid, false);
                }
            }
            else
            {
                // Otherwise the shared count moves to the next segment. Adding the finished
                // segment's time to total_pre keeps the next cur_lefttime relative to the same ts.
                DataMgr.Instance.marchingInfoDictionary[marchid].cur_Speedlist_count++;
                total_pre += DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[cur_count_].marh_time;
                DoStartMove(DataMgr.Instance.marchingInfoDictionary[marchid].cur_Speedlist_count);
            }
        }
        yield return null;
    }


    /// <summary>
    /// 检测是否太远
    /// </summary>
    bool TooFarAway(Vector3 vec)
    {
        // True when vec is distance units or more from the marker's current position.
        if (Vector3.Distance(vec, this.transform.position) < distance)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Interpolated x values outside ±ZZ are replaced by the segment end; only x is checked.
    /// </summary>
    private float ZZ = 40000f;//行军队列标记的Z轴坐标
    private Vector3 cPos = new Vector3();

    private Vector2 cur_start = new Vector2();
    private Vector2 cur_end = new Vector2();

    /// <summary>
    /// 获得当前行军目标节点的坐标
    /// </summary>
    private Vector3 GetCurmarchPos(int cur_count, float leftTime_)
    {
        // The fraction of the segment covered is 1 - leftTime / marh_time. Example: marh_time 20
        // with 16 left gives 0.2, i.e. 20% of the way. Mathf.Lerp clamps this fraction to 0..1.
        cPos.x = Mathf.Lerp(cur_start.x, cur_end.x, 1 - leftTime_ / DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[cur_count].marh_time);
        cPos.z = Mathf.Lerp(cur_start.y, cur_end.y, 1 - leftTime_ / DataMgr.Instance.marchingInfoDictionary[marchid].Speedlist[cur_count].marh_time);
        cPos.y = 150.5f;

        // After an attack arrival has set isOver, a point that jumps distance or more from the
        // current position is replaced by the fixed target point.
        if (isOver && TooFarAway(cPos))
        {
            return GetTargetPos();
        }

        if (cPos.x >= -ZZ && cPos.x <= ZZ)
        {
            return cPos;
        }
        else
        {
            return new Vector3(cur_end.x, 150.5f, cur_end.y);
        }
    }

#region 目标执行相关
    bool isOver = false;
    /// <summary>
    /// 目标执行到达目的地的事件
    /// </summary>
    public void execute_Task()
    {
        // Attack, allDie and Monster_die events take the attack path: raise the start-attack
        // event, make the monster attack for hero_back marches, set isOver and remove the walk
        // road. Every other event takes the non-attack path.
        if (DataMgr.Instance.marchingInfoDictionary[marchid].march_event == March_EventType.attack ||
            DataMgr.Instance.marchingInfoDictionary[marchid].march_event == March_EventType.allDie ||
            DataMgr.Instance.marchingInfoDictionary[marchid].march_event == March_EventType.Monster_die)
        {
            var march = DataMgr.Instance.marchingInfoDictionary[marchid];
            EventSysteam.RaiseMarchStartAttack(march);
            if (march.MType == march_Type.hero_back)
            {
                KindomSceneMgr.Instance.Update_Monster_State(march.SourceX, march.SourceY, march.TargetX, march.TargetY, "Attack");
            }
            isOver = true;
            execute_by_type(true);
            KindomSceneMgr.Instance.Delete_WalkRoad(marchid);
        }
        else
        {
            execute_by_type(false);
        }
    }


    //行军队列把怪物打死了的时候，在行军队列删除之天调用这里（判断此行军队列打死的是不是怪物）
    void OnDestroy()
    {
        // Marks the monster dead on destruction only if Monster_die is still recorded, meaning
        // ShowMarch has not already done it.
        Log.DTag("march", "ArmyMgr Destroy,marchId:{0},mEvent:{1}", marchid, mEvent);

        if (mEvent == March_EventType.Monster_die)
        {
            KindomSceneMgr.Instance.Update_Monster_State(src.x, src.y, target.x, target.y, "Dead");
            mEvent = March_EventType.Do_nothing;
        }
    }

    /// <summary>
    /// 根据执行的类型，执行相应的操作
    /// </summary>
    void execute_by_type(bool isAttack)
    {
        Log.DTag("march", "execute_by_type isAttack:{0}", isAttack);
        if (isAttack)
        {
            // On the attack path, a march record that has already been removed ends the method
            // early, so none of the markers below are placed.
            if (DataMgr.Instance.marchingInfoDictionary.ContainsKey(marchid) == false)
            {
                //没有删除对应的行军队列导致行军队列被删除了
                Log.ETag("march", "部队全军覆没了，数据在NetUsefulTool.Update_march_event被删除");
                return;
            }
        }

        var info = DataMgr.Instance.marchingInfoDictionary[marchid];

        if (isAttack == false)
        {
            Log.DTag("march", "删除行军队列");
            KindomSceneMgr.Instance.Delete_RoadArmy(marchid, true);
        }
        else
        {
            // The event and coordinates are copied now because ShowMarch runs 8 seconds later,
            // when the record may no longer exist.
            Log.DTag("march", "播放战斗动画,暂停8秒，8秒后删除行军队列,并创建激活返回队列");

            mEvent = info.march_event;
            src = new Vctor2(info.SourceX, info.SourceY);
            target = new Vctor2(info.TargetX, info.TargetY);
            Invoke("ShowMarch", 8f);
        }

        // The marker placed depends on MType: a camp for station_stay, a resource tag for
        // resource_stay, or a relic icon for excavate_relic_stay.
        if (DataMgr.Instance.marchingInfoDictionary[marchid].MType == march_Type.station_stay)
        {
            Log.DTag("march", "放置行军帐篷");
            KindomSceneMgr.Instance.Set_marching_Camp(DataMgr.Instance.marchingInfoDictionary[marchid].TargetX, DataMgr.Instance.marchingInfoDictionary[marchid].TargetY
                , DataMgr.Instance.marchingInfoDictionary[marchid].marchID, false);
        }
        //挖掘资源team 添加
        else if (DataMgr.Instance.marchingInfoDictionary[marchid].MType == march_Type.resource_stay)
        {
            Log.DTag("march", "放置资源标签");
            KindomSceneMgr.Instance.Set_Resource_Tag(DataMgr.Instance.marchingInfoDictionary[marchid].TargetX, DataMgr.Instance.marchingInfoDictionary[marchid].TargetY,
                DataMgr.Instance.marchingInfoDictionary[marchid].UserID, DataMgr.Instance.marchingInfoDictionary[marchid].league_id, marchid);
        }
        else if(info.MType == march_Type.excavate_relic_stay)//挖掘遗迹
        {
            Log.DTag("march", "搬运圣物");
            Vctor2 key_ = new Vctor2(info.TargetX, info.TargetY);
            // The relic icon is set only when the target tile exists in LandBuildingInfo, in the
            // land manager dictionary, and has a UI object.
            if (DataMgr.Instance.LandBuildingInfo.ContainsKey(key_) == false)
            {
                return;
            }
            if (KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(key_))
            {
                if (KindomSceneMgr.Instance.m_Kland_Dic[key_].m_UI_GO != null)
                {
                    Log.DTag("march", "放置搬运标签");

                    KindomSceneMgr.Instance.Set_Relic_Icon(
                        key_,
                        KindomSceneMgr.Instance.m_Kland_Dic[key_].m_UI_GO.Go,
                        info
                        );
                }
            }
        }
        else if (isAttack == false)
        {
            // This branch covers the non-attack path for march types other than the three stay
            // types above.
            Log.DTag("march", "把返回的行军队列显示出来");
            KindomSceneMgr.Instance.Active_RoadArmy(marchid, false);
        }
    }
    /// <summary>
    /// Filled by execute_by_type for ShowMarch and OnDestroy. It is reset to Do_nothing after the
    /// monster is marked dead, so that update happens once.
    /// </summary>
    March_EventType mEvent = March_EventType.Do_nothing;
    Vctor2 src, target;
    private void ShowMarch()
    {
        if (mEvent == March_EventType.Monster_die)
        {
            KindomSceneMgr.Instance.Update_Monster_State(src.x, src.y, target.x, target.y, "Dead");
            mEvent = March_EventType.Do_nothing;
        }
        // The road army with this id is deleted first and then activated again as the return
        // march.
        KindomSceneMgr.Instance.Delete_RoadArmy(marchid, true);
        KindomSceneMgr.Instance.Active_RoadArmy(marchid, false);
    }
#endregion
}
