/*
 * Builds the scout model for a trade march. It loads the Army_Scouts resource and places it at
 * ModelPos with unit scale. If the clone fails, the failure is logged and nothing is attached.
 */
using UnityEngine;

public class TradeScoutModel : Hero_Trade
{
    protected override void DoInit(marchinfo minfo)
    {
        Log.DTag(Log.DebugTag.ASSETS,"创建侦察兵模型,{0}",RESOURCES_PATH.TRADE_PATH + "Army_Scouts");
        GameObject go = GameObject.Instantiate(Resources.Load(RESOURCES_PATH.TRADE_PATH + "Army_Scouts")) as GameObject;
        if (go == null)
        {
            Log.ETag(Log.DebugTag.ASSETS,"侦查骑兵克隆失败,"+RESOURCES_PATH.TRADE_PATH + "Army_Scouts");
            return;
        }
        go.transform.parent = ModelPos;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = new Quaternion();
    }
}
