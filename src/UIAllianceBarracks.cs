/*
 * Opening loads the prefab from ui.ab; fillContent then takes the row template and grid and builds
 * rows from the list passed as open data. Each later Update_Barracks event rebuilds every row from
 * AllianceBarracksData.Instance.BarracksList instead. m_List always holds the list the current
 * rows were built from, and a hire click looks up its row there by position. Dispose drops the
 * cached list, template and grid.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// Alliance barracks: the troops members donated, per troop type, each with a hire button that
/// opens the hire popup. The list is redrawn when the barracks change (Update_Barracks).
/// </summary>
public class UIAllianceBarracks : UIBase
{
    private readonly string UIAssetName = "Alliance_BarracksUI";

    private List<AllianceBarracksInfo> m_List;
    private GameObject m_Item;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.Update_Barracks, Event_Update_Barracks);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.Update_Barracks, Event_Update_Barracks);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        getElement<UILabel>("Top/lbl_Title").text = I18N.T("btn_union_hire_troops");
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        setButton_OneClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        Init_List(m_Data as List<AllianceBarracksInfo>);
    }

    void Init_List(List<AllianceBarracksInfo> list)
    {
        // Replaced on every redraw so that the row index bound to each hire button points into the
        // same list the rows came from.
        m_List = list;
        m_Grid.transform.RemoveAllChild();
        for (int i = 0; i < list.Count; i++)
        {
            AllianceBarracksInfo info = list[i];
            GameObject _item = Instantiate(m_Item) as GameObject;
            // Each row is named after its armsId.
            _item.name = info.armsId.ToString();
            getElement<UISprite>(_item.transform, "Icon_Headportrait").spriteName = FGetTableValue.Get_Fght_Armstring(info.armsId, "icon");
            getElement<UILabel>(_item.transform, "Lbl_name").text = I18N.T(FGetTableValue.Get_Fght_Armstring(info.armsId, "key_name"));
            getElement<UILabel>(_item.transform, "Lbl_num").text = info.donateNumber.ToPermil();
            UIButton _btn = getElement<UIButton>(_item.transform, "Btn_Hire");
            // Only troop types with donations get a click handler; with donateNumber 0 the button
            // is disabled, so the hire popup cannot open for an empty type.
            if (info.donateNumber > 0)
            {
                // Btn_Hire receives the row index i, not the arms id.
                setButtonClickEvent(_btn, this, "Btn_Hire", i);
            }
            else
            {
                _btn.isEnabled = false;
            }
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        // The grid lays itself out on its next update instead of at once.
        m_Grid.repositionNow = true;
    }

    void Event_Update_Barracks(CoreEvent<bool> e)
    {
        Init_List(AllianceBarracksData.Instance.BarracksList);
    }

    public void Btn_Hire(int _index)
    {
        UIMgr.Instance.Open(EUIPage.UI_Alliance_Hire, m_List[_index]);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_List = null;
        m_Item = null;
        m_Grid = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
