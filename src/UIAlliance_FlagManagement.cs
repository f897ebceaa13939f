using UnityEngine;

/// <summary>
/// Flag editor of the alliance, opened with the current flag. Each of the five parts of
/// LeagueFlag_Item (1 logo, 2 logo colour, 3 flag shape, 4 flag colour, 5 effect) steps through
/// its choices with a left and a right button; the preview follows, and save sends the flag.
/// </summary>
public class UIAlliance_FlagManagement : UIBase
{
    private readonly string UIAssetName = "Alliance_FlagManagementUI";

    /// <summary>
    /// Slot of flag_value_id and first union_flag id of each part; colour parts (base 0) step
    /// through the union_flag_colour rows from 1.
    /// </summary>
    private readonly int[] m_Slot = { 4, 5, 0, 2, 6 };
    private readonly int[] m_Base = { 301, 0, 101, 0, 401 };

    private LeagueFlagInfo m_Flag;
    private LeagueFlag_Item m_Preview;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        // The page edits a copy, so the alliance's flag only changes once the server took it.
        LeagueFlagInfo cur = m_Data as LeagueFlagInfo;
        m_Flag = new LeagueFlagInfo();
        cur.flag_value_id.CopyTo(m_Flag.flag_value_id, 0);
        cur.bg_color1.CopyTo(m_Flag.bg_color1, 0);
        cur.bg_color2.CopyTo(m_Flag.bg_color2, 0);
        cur.Logo_color.CopyTo(m_Flag.Logo_color, 0);

        getElement<UILabel>("Top/lbl_Title").text = I18N.T("alliance_administration_6");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Btn_Save"), this, "Btn_Save");
        for (int i = 1; i <= 5; i++)
        {
            setButtonClickEvent(getElement<UIButton>(string.Format("Part_{0}/Btn_Left", i)), this, "Btn_Step", i, -1);
            setButtonClickEvent(getElement<UIButton>(string.Format("Part_{0}/Btn_Right", i)), this, "Btn_Step", i, 1);
        }
        // Three levels under the page, as in the other flag pages' art: LeagueFlag_Item reads three parents each frame.
        m_Preview = getChild("Flag/Icon_Flag/FlagItem").gameObject.AddComponent<LeagueFlag_Item>();
        m_Preview.InitFields(m_Flag);
    }

    public void Btn_Step(int _part, int _dir)
    {
        int slot = m_Slot[_part - 1];
        int first = m_Base[_part - 1];
        int count = first > 0 ? int.Parse(FGetTableValue.Get_Union_Flag_string(first, "num")) : ConfigMgr.Instance.getTableLength("union_flag_colour");
        if (first == 0)
            first = 1;
        // Steps wrap around: right of the last choice is the first.
        int index = (m_Flag.flag_value_id[slot] - first + _dir + count) % count;
        m_Flag.flag_value_id[slot] = first + index;
        if (_part == 2)
        {
            FGetTableValue.Get_Union_Flag_Color(m_Flag.flag_value_id[slot], m_Flag.Logo_color);
        }
        else if (_part == 4)
        {
            FGetTableValue.Get_Union_Flag_Color(m_Flag.flag_value_id[slot], m_Flag.bg_color1);
        }
        m_Preview.Update_flag_item(m_Flag, _part);
    }

    public void Btn_Save(GameObject go)
    {
        NetMgr.Instance.UINetAlliaceMsg.Send_Flag_Request(m_Flag);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        m_Flag = null;
        m_Preview = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
