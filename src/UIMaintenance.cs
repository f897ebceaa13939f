using UnityEngine;

/// <summary>
/// 系统维护: shown over the login screen when the login server answers that the game server is
/// closed (error_id_gameserver_close); m_Data is that answer's reserve, the server's notice, shown
/// as it comes. The button starts the game again.
/// </summary>
public class UIMaintenance : UIBase
{
    private readonly string UIAssetName = "MaintenanceUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        getElement<UILabel>("lbl_Content").text = m_Data as string;
        setButtonClickEvent(getChild("btn_OK"), (go) => GameMgr.Instance.RestartGame());
    }
}
