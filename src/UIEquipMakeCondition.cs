using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment making condition page (EUIPage.UI_Equip_Make_Condition), opened with the equipment id of a
/// piece: the piece, the three materials of its suit_craft row (the warehouse's count over the count
/// needed) and the silver, and the make button, which sends the forging; ForgeDataMgr closes this page
/// on the answer.
/// </summary>
public class UIEquipMakeCondition : UIBase
{
    private static readonly string[] materials = { "suit", "part", "level" };

    private uint equipId;
    private bool hooked;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    protected override void fillContent()
    {
        equipId = (uint)m_Data;
        if (!hooked)
        {
            hooked = true;
            setButtonClickEvent(getElement<UIButton>("Title/btn_Close"), Close);
            setButtonClickEvent(getElement<UIButton>("btn_Make"), () => ForgeDataMgr.Instance.CreateEquip(equipId, EquipOperationType.CreateEquip));
        }
        getElement<UISprite>("spr_Icon").spriteName = ConfigMgr.Instance.getValue(equipId, "icon", "item_equipment");
        getElement<UILabel>("lbl_Name").text = I18N.T(ConfigMgr.Instance.getValue(equipId, "key_name", "item_equipment"));
        Dictionary<string, string> craft = ForgeDataMgr.Instance.suitCraftTab[equipId.ToString()];
        for (int i = 0; i < materials.Length; i++)
        {
            uint materialId = uint.Parse(craft["material_" + materials[i]]);
            Transform row = getChild("Materials/Item_" + (i + 1));
            getElement<UISprite>(row, "Icon").spriteName = ConfigMgr.Instance.getValue(materialId, "icon", "item_material");
            getElement<UILabel>(row, "lbl_Num").text = string.Format("{0}/{1}", ItemMgr.Instance.GetWarehouseMaterialNum(materialId), craft["num_" + materials[i]]);
        }
        getElement<UILabel>("lbl_Silver").text = craft["silver"];
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
