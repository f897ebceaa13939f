/*
 * Acts as the scene-wide manager for march visuals, reached through the static Instance set in
 * Awake. Awake also loads the army colour materials and subscribes to
 * EventSysteam.DestroyEffOnTarget; each such event waits 10 seconds and then destroys the effects
 * listed in PosByShowEff for that position. CreatModelGroup picks a prefab by march type:
 * returning armies, advancing armies, or hero, cart and scout models. Advancing armies also get a
 * numbered trigger collider shared with their last unit. Each model is parented and turned toward
 * the end point using GeyAngle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarchMgr : MonoBehaviour
{
    //地图标记 标记起始点结束点
    public Material modleMaterial;//军队模型材质
    /// <summary>
    /// Overwritten by every CreatModelGroup call, so these hold only the latest march's end points.
    /// </summary>
    public Vector3 m_startPos;
    public Vector3 m_endPos;
    /// <summary>
    /// Holds the target of the DestroyOnTarget call that is running now; each pending call sets it
    /// to its own position first.
    /// </summary>
    private  Vector3 TempAttackTarget = new Vector3();//预缓存

    /// <summary>
    /// Read only in Awake, so later changes load no more materials; a value of 6 loads Army_0 to
    /// Army_5.
    /// </summary>
    public uint MaxColorNum = 6;//模型颜色最大数量
    public List<Material> MaterialColorGroup = new List<Material>();
    /// <summary>
    /// Joined to effect names with no separator, so it must keep its trailing slash.
    /// </summary>
    public string EffectPath = "Effect/";
    public string EffectName_a = "FX_Burning";
    public string EffectName_b = "FX_Blast";

    public List<Army_Info> marchMgrAlist = new List<Army_Info>();
    public Dictionary<long, GameObject> AttackArmyInfo = new Dictionary<long, GameObject>();
    /// <summary>
    /// Vector3 keys match by exact component equality, so a target must equal the stored position
    /// exactly for its effects to be removed.
    /// </summary>
    public Dictionary<Vector3, List<GameObject>> PosByShowEff = new Dictionary<Vector3, List<GameObject>>();//预创建特效

    public Dictionary<uint, GameObject> TriggerColliderGroup = new Dictionary<uint, GameObject>();//某条行军所有TriggerCollider
    /// <summary>
    /// None means the march type is not a hero, trade or scout march.
    /// </summary>
    private enum MarchModelType
    {
        None,
        HeroModel,
        Cart,
        Scout,
    }

    private string ResPath = "march/";
    private string ModelGroupIsGo = "ModelGroupIsGo";
    private string TriggerColliderIsGo = "TriggerColliderIsGo";
    private string ModelGroupIsBack = "ModelGroupIsBack";
    private string Hero_Trade_Path = "march/Hero_Trade/";
    private string Hero_Trade_MGroup = "Hero_Trade";
	/// <summary>
	/// Set in Awake, so it is null until then, and the last manager to wake replaces any earlier
	/// one.
	/// </summary>
	private static MarchMgr m_Instance = null;
	public static MarchMgr Instance {
		get {
			return m_Instance;
		}
	}

	void Awake () {
        EventSysteam.DestroyEffOnTarget += DestroyEffOnTargetFunc;
        m_Instance = this;

        for (int i = 0; i < MaxColorNum; ++i)
        {
            // A missing or non-material asset is added as null, which keeps list indices aligned
            // with the numbers in the asset names; the modleMaterial field ends up holding the
            // last material loaded.
            modleMaterial = Resources.Load("Army_" + i) as Material;
            MaterialColorGroup.Add(modleMaterial);
        }
    }


    void OnDestroy()
    {
        EventSysteam.DestroyEffOnTarget -= DestroyEffOnTargetFunc;
    }
    void DestroyEffOnTargetFunc(Vector3 AttackTarget)
    {
        // Effects stay for 10 seconds. Each pending call keeps its own target.
        StartCoroutine(DestroyOnTargetAfterDelay(AttackTarget));
    }

    private IEnumerator DestroyOnTargetAfterDelay(Vector3 AttackTarget)
    {
        yield return new WaitForSeconds(10f);
        // Set right before the synchronous DestroyOnTarget call. Coroutines resume on the main
        // thread one at a time, so no other pending target can change the field in between.
        TempAttackTarget = AttackTarget;
        DestroyOnTarget();
    }

    /// <summary>
    /// A target with no stored list does nothing. Otherwise every object in its list is destroyed
    /// and the key is removed, so a repeat event for the same position does nothing.
    /// </summary>
    void DestroyOnTarget()
    {
        if (Instance.PosByShowEff.ContainsKey(TempAttackTarget))
        {
            foreach (GameObject ob in Instance.PosByShowEff[TempAttackTarget])
            {
                GameObject.Destroy(ob);
            }
            Instance.PosByShowEff.Remove(TempAttackTarget);
        }
    }
    //创建射线射线碰撞器
    uint CreatriggerColliderMark = 0;
    /// <summary>
    /// The parameter shadows the counter field of the same name. The collider is placed at the
    /// start position flattened to y 0 in Parent's local space, turned by the march angle, and
    /// given the same mark as its march.
    /// </summary>
    private void CreatCurrentTriggerCollider(Vector3 startPos, Vector3 endPos, Transform Parent, uint CreatriggerColliderMark)
    {
        int currentAngle = GeyAngle(startPos, endPos);

        GameObject obj = Instantiate(Resources.Load(ResPath + TriggerColliderIsGo)) as GameObject;

        obj.transform.parent = Parent;
        obj.transform.localPosition = new Vector3(startPos.x, 0, startPos.z);//游戏内的坐标
        obj.transform.localScale = Vector3.one;

        // Rotate adds to the prefab's own rotation in local space rather than replacing it.
        obj.transform.Rotate(new Vector3(0, currentAngle, 0));

        obj.GetComponent<TriggerCollider>().ColliderMark = CreatriggerColliderMark;
    }

    //创建前进模型
    public GameObject CreatModelGroup(marchinfo minfo, Vector3 startPos, Vector3 endPos, Transform Parent, List<Army_Info> marchMgrAlist)
    {

        // Returns null when a prefab fails to load or the type matches no branch. Returning types
        // are tested first, then advancing types, then the hero, cart and scout mapping.
        m_startPos = startPos;
        m_endPos = endPos;
        int currentAngle = GeyAngle(startPos, endPos);
        GameObject obj = null;

        #region 创建返回类型军队模型
        if (minfo.MType == march_Type.attack_back ||
            minfo.MType == march_Type.mass_back ||
            minfo.MType == march_Type.resource_back ||
            minfo.MType == march_Type.station_back ||
            minfo.MType == march_Type.tribeCastle_back ||
            minfo.MType == march_Type.transport_army_back ||
            minfo.MType == march_Type.attack_league_back ||
            minfo.MType == march_Type.aid_army_back ||
            minfo.MType == march_Type.excavate_relic_back ||
            minfo.MType == march_Type.zone_attack_back ||
            minfo.MType == march_Type.zone_army_back ||
            minfo.MType == march_Type.tribeAttackCastle_back)
        {
            Log.DTag("march", "创建返回类型军队模型");
            obj = Instantiate(Resources.Load(ResPath + ModelGroupIsBack)) as GameObject;
            if (obj == null)
            {
                Log.ETag("march", "创建返回类型军队模型失败");
                return null;
            }

            obj.transform.parent = Parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.Rotate(new Vector3(0, currentAngle, 0));
            ModelGroup command = obj.GetComponent<ModelGroup>();

            // The marchMgrAlist passed in shadows the field, so the group receives the caller's
            // list, not this manager's.
            command.Init(minfo,marchMgrAlist);

            // Only a returning tribe attack on the local user's castle raises the TribeCastle
            // event, with 0; the advancing case below sends 1.
            if (minfo.MType == march_Type.tribeAttackCastle_back && minfo.target_userid == DataMgr.Instance.UserData.UserID)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.TribeCastle, 0));
            }

            return obj;
        }
        #endregion

        #region 创建前进类型军队模型
        else if (minfo.MType == march_Type.attack_go ||
            minfo.MType == march_Type.mass_go ||
            minfo.MType == march_Type.resource_go ||
            minfo.MType == march_Type.station_go ||
            minfo.MType == march_Type.tribeCastle_go ||
            minfo.MType == march_Type.transport_army_go ||
            minfo.MType == march_Type.league_army_go ||
            minfo.MType == march_Type.league_army_hire||
            minfo.MType == march_Type.march_massing_go ||//军队集结
            minfo.MType == march_Type.attack_league_go ||
            minfo.MType == march_Type.aid_army_go ||
            minfo.MType == march_Type.excavate_relic_go ||
            minfo.MType == march_Type.zone_attack_go ||
            minfo.MType == march_Type.zone_army_go||
            minfo.MType == march_Type.tribeAttackCastle_go)
        {
            Log.DTag("march", "创建前进类型军队模型");
            obj = Instantiate(Resources.Load(ResPath + ModelGroupIsGo)) as GameObject;
            if (obj == null)
            {
                Log.ETag("march", "创建前进类型军队模型失败");
                return null;
            }
            obj.transform.parent = Parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.Rotate(new Vector3(0, currentAngle, 0));
            ModelGroup command = obj.GetComponent<ModelGroup>();
            command.AttackTarget = endPos;
            command.Init(minfo, marchMgrAlist);

            #region 设置运动轨迹碰撞器路径点
            // The counter rises once per advancing march, starting from 1, e.g. the third
            // advancing march gets mark 3. The same number goes to the group, its last unit's
            // TriggerBox and the path collider, and the uint wraps to 0 after its maximum.
            CreatriggerColliderMark += 1;
            command.ColliderMark = CreatriggerColliderMark;
            //最后个部队的ai是能点击的
            if (command.aloneModelGroup.Count > 0)
            {
                // The last unit is at Count - 1; its model must carry an AloneModel with
                // m_TriggerBox assigned.
                int Lastindex = command.aloneModelGroup.Count;

                ModelGroup.aloneModel marchAlone = command.aloneModelGroup[Lastindex - 1];
                marchAlone.model.name = "lastModle";
                command.aloneModelGroup[Lastindex - 1].model.
                    GetComponent<AloneModel>().m_TriggerBox.ColliderMark = CreatriggerColliderMark;
            }
            else
            {
                Log.ETag("march", "aloneModelGroup.count==0, 未创建模型？");
            }
           

            // The path collider is created even when the group has no units.
            CreatCurrentTriggerCollider(startPos, endPos, Parent, CreatriggerColliderMark);
            if (minfo.MType == march_Type.tribeAttackCastle_go && minfo.target_userid == DataMgr.Instance.UserData.UserID)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.TribeCastle, 1));
            }

            #endregion

            return obj;
        }
        #endregion
        #region 处理贸易模型
        var modelType = GetMarchModelType(minfo);
        if(modelType == MarchModelType.Cart || 
            modelType == MarchModelType.HeroModel ||
            modelType == MarchModelType.Scout)
        {
            Log.DTag("march", "创建贸易模型");
            obj = Instantiate(Resources.Load(Hero_Trade_Path + Hero_Trade_MGroup)) as GameObject;
            if (obj == null)
            {
                Log.ETag("march", "创建贸易模型失败:{0}",Hero_Trade_Path + Hero_Trade_MGroup);
                return null;
            }

            obj.transform.parent = Parent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.Rotate(new Vector3(0, currentAngle, 0));
            
            // AddComponent on an active object runs Awake immediately, so ModelPos is looked up
            // before Init.
            Hero_Trade command = null;
            if (modelType == MarchModelType.HeroModel)
            {
                command = obj.AddComponent<TradeHeroModel>();
            }
            else if(modelType == MarchModelType.Cart)
            {
                command = obj.AddComponent<TradeCartModel>();
            }
            else
            {
                command = obj.AddComponent<TradeScoutModel>();
            }
            command.Init(minfo);

            return obj;
        }
        #endregion
        Log.ETag("march", "未知行军类型:{0}",minfo.MType);
        return null;
    }

    private MarchModelType GetMarchModelType(marchinfo minfo)
    {
        // Maps hero types to HeroModel; trade, resource transport, donation and tribe hire types
        // to Cart; spy types to Scout; and anything else to None.
        if(minfo.MType == march_Type.hero_go || 
            minfo.MType == march_Type.hero_back ||
            minfo.MType == march_Type.hero_release_back)
        {
            return MarchModelType.HeroModel;
        }
        else if (minfo.MType == march_Type.trade_go ||
            minfo.MType == march_Type.trade_back ||
            minfo.MType == march_Type.transport_res_go ||
            minfo.MType == march_Type.transport_res_back ||
            minfo.MType == march_Type.league_donation_go ||
            minfo.MType == march_Type.league_donation_back ||
            minfo.MType == march_Type.hire_tribe_back)
        {
            return MarchModelType.Cart;
        }
        else if (minfo.MType == march_Type.spy_go ||
             minfo.MType == march_Type.spy_back)
        {   
            return MarchModelType.Scout;
        }
        return MarchModelType.None;
    }

    public int GeyAngle(Vector3 from, Vector3 to)
    {
        // Vector3.Angle gives an unsigned angle of 0 to 180 degrees to the manager's forward,
        // truncated to int, and a negative world x on the direction makes it negative. With
        // forward along +Z, the direction from the origin to (-1, 0, 1) gives 45, which is
        // returned as -45.
        Vector3 toVector = to - from;
        int a = (int)Vector3.Angle(toVector, this.transform.forward);
        if (toVector.x < 0)
            return -a;
        else
            return a;
    }


}
