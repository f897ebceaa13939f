/*
 * Builds the carriage model for a trade march. It loads the Army_Carriage resource and places it
 * at ModelPos with unit scale. If the clone fails, the failure is logged and nothing is attached.
 */
using UnityEngine;

public class TradeCartModel : Hero_Trade
{
    protected override void DoInit(marchinfo minfo)
    {
        Log.DTag(Log.DebugTag.ASSETS,"创建马车出征模型,{0}",RESOURCES_PATH.TRADE_PATH + "Army_Carriage");
        GameObject go = GameObject.Instantiate(Resources.Load(RESOURCES_PATH.TRADE_PATH + "Army_Carriage")) as GameObject;
        if (go == null)
        {
            Log.ETag(Log.DebugTag.ASSETS,"贸易马车克隆失败,"+RESOURCES_PATH.TRADE_PATH + "Army_Carriage");
            return;
        }
        go.transform.parent = ModelPos;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = new Quaternion();
    }
}
