/*
 * Shows the world map's top bar with a title, a return button and a kingdom search field.
 * Searching for a known kingdom id whose state is 1 makes it the current kingdom and closes the
 * world map, while other ids only post a notice. Returning goes back to the thumbnail view and
 * closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWorldMap : UIBase
{
    readonly string UIAssetName = "WorldMapUI";
    private UIInput m_Search_Input;//搜索输入

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {

    }

    protected override void fillContent()
    {
        InitPage();
    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {

    }

    protected override void afterFillContent()
    {

    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public override void ClickReturnBack()
    {
        OnReturn(null);
    }
    /// <summary>
    /// 初始化面板
    /// </summary>
    public void InitPage()
    {
        this.getElement<UILabel>("Top/Title").text = I18N.T("country_exterior_4");
        setButtonClickEvent(this.getElement<UIButton>("Btn_Return"), this, "OnReturn");
        m_Search_Input = this.getElement<UIInput>("Top/Search");
        //搜索相关
        setButtonClickEvent(this.getElement<UIButton>("Top/Btn_Search"),this, "Btn_OnSearch");
    }


    /// <summary>
    /// 搜索按钮
    /// </summary>
    /// <param name="go"></param>
    private void Btn_OnSearch(GameObject go)
    {
        // Empty input does nothing; int.Parse throws on text that is not a whole number.
        if (m_Search_Input.value == string.Empty)
            return;
        int _id = int.Parse(m_Search_Input.value);
        // A known kingdom with state 1 becomes DataMgr.CKingID. A known kingdom in another state
        // and an unknown id each get their own notice.
        if (WorldSceneMgr.Instance.Dic_kindom_info.ContainsKey(_id))
        {
            if (WorldSceneMgr.Instance.Dic_kindom_info[_id].state == 1)
            {
                DataMgr.CKingID = (uint)_id;
                WorldSceneMgr.Instance.Close_WorldMap();
                UIMgr.Instance.AddMainUINotify(I18N.T("country_exterior_10"));
            }
            else
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("country_exterior_8"));
            }
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("country_exterior_11"));
        }

    }

    private void OnReturn(GameObject go)
    {
        // Both the return button and ClickReturnBack land here.
        WorldSceneMgr.Instance.Back_To_Thumbnail();
        Close();
    }
}
