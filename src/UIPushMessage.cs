using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// Push settings, opened from the more-menu: one switch per row of the push_messages table, on
/// when its entry in DataMgr.PushConfigStr is "0" (see DataMgr.GetPushConfig). Like the settings
/// screen, the choices are sent ("push_cfg") when the screen is left.
/// </summary>
public class UIPushMessage : UIBase
{
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_Return"), Btn_returnFunc);
        UIGrid grid = getElement<UIGrid>("DragPanel/Panel/Grid");
        GameObject item = getChild("DragPanel/Panel/Item").gameObject;
        item.SetActive(false);

        Dictionary<string, Dictionary<string, string>> table = ConfigMgr.Instance.getTable("push_messages");
        foreach (string id in table.Keys)
        {
            GameObject go = Instantiate(item) as GameObject;
            go.SetGridChild(grid.transform);
            go.transform.FindChild("lbl_name").GetComponent<UILabel>().text = I18N.T(table[id]["key_name"]);
            mSwitchButton btn = go.transform.FindChild("SwitchBtn").GetComponent<mSwitchButton>();
            btn.value = DataMgr.Instance.PushConfigStr[id].ToString() == "0";
            btn.onSwich.Add(new EventDelegate(delegate
            {
                DataMgr.Instance.PushConfigStr[id] = btn.value ? "0" : "1";
            }));
        }
        grid.Reposition();
    }

    void Btn_returnFunc(GameObject ob)
    {
        c2s_set_config_request request = new c2s_set_config_request();
        request.type = "push_cfg";
        request.config = DataMgr.Instance.PushConfigStr.ToJson();
        Utils.Send(message_id.c2s_set_config_request, request, null);
        Close();
    }

    public override void ClickReturnBack()
    {
        Btn_returnFunc(null);
    }
}
