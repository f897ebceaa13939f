/*
 * Shared setup for relic detail panels. The constructor clones the prefab under the parent and
 * caches the castle info, the relic slot list and the attribute label template for subclasses to
 * fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicDetailBase
{
    protected readonly Transform Trans;
    protected readonly UILabel RelicsAttri;
    protected readonly UserCastleInfo CInfo;
    protected readonly List<proto.new_message.RelicPosInfo> RelicPosInfo;
    protected readonly Transform Parent;
    protected RelicDetailBase(Transform prefab, Transform parent)
    {
        Parent = parent;
        Trans = Object.Instantiate(prefab) as Transform;
        // If cloning fails, every field except Parent stays null.
        if (Trans == null)
        {
            Log.ETag("relic", "圣物组合效果预制克隆失败");
            return;
        }
        
        Trans.SetParent(parent, false);
        RelicPosInfo = RelicsDataMgr.Instance.RelicPosInfo;
        CInfo = DataMgr.Instance.GetCurCastleInfo();
        RelicsAttri = Trans.Find("Lbl_info1").GetComponent<UILabel>();
    }
}
