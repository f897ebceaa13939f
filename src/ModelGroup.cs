using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Model of a march on the map: one unit model per army of the march, in a column behind the
/// group's origin. AttackTarget must be set before Init: each unit gets a fight point there and
/// walks to it when the march starts attacking.
/// </summary>
public class ModelGroup : ModelBase
{
    /// <summary>
    /// One unit of the column and the army it shows.
    /// </summary>
    public class aloneModel
    {
        public GameObject model;
        public Army_Info army;
    }

    private const string ResPath = "march/";
    private const float UnitSpacing = 2f;

    public Vector3 AttackTarget;
    public uint ColliderMark;
    public List<aloneModel> aloneModelGroup = new List<aloneModel>();
    private GameObject fightPos;

    public void Init(marchinfo minfo, List<Army_Info> alist)
    {
        CurrentMarchInfo = minfo;
        // The target is in the space of the group's parent, like the march's start and end.
        fightPos = new GameObject("FightPos");
        fightPos.transform.parent = transform.parent;
        fightPos.transform.localPosition = AttackTarget;
        for (int i = 0; i < alist.Count; i++)
        {
            // The unit model is named by the "modelid" column of the army's fight_arms row.
            string modelName = ConfigMgr.Instance.getValue(alist[i].AID, "modelid", "fight_arms");
            GameObject go = GameObject.Instantiate(Resources.Load(ResPath + modelName)) as GameObject;
            if (go == null)
            {
                Log.ETag("march", "创建军队模型失败:{0}", ResPath + modelName);
                continue;
            }
            go.transform.parent = transform;
            go.transform.localPosition = new Vector3(0, 0, -UnitSpacing * i);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            AloneModel alone = go.GetComponent<AloneModel>();
            alone.marchID = minfo.marchID;
            alone.MyFightPos = fightPos.transform;
            alone.PosIndex = i;
            aloneModelGroup.Add(new aloneModel { model = go, army = alist[i] });
        }
    }

    void OnDestroy()
    {
        if (fightPos != null)
        {
            Destroy(fightPos);
        }
    }
}
