using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// Equipment sub-panel of the hero detail page. A slot clicked there (EventSysteam.OnHeroEquipPartClick)
/// lists the equipment that fits it and that no hero wears (ForgeDataMgr's equipment whose item_equipment
/// "type" is the slot's); a row clicked (EventSysteam.OnClickEquip) is chosen, and PutOnButton puts it on
/// the current hero at the slot, TakeOffButton takes off what the slot holds. Its back button hides the
/// panel through EventSysteam.NotifySecondUI, which the page answers by parking it off screen.
/// </summary>
public class HeroChangeEquip : MonoBehaviour
{
    public GameObject BackButton;
    public UIGrid EquipGrid;
    public EquipItemOnList EquipTemplate;
    public GameObject PutOnButton;
    public GameObject TakeOffButton;

    private EquipItem part;
    private EquipItemOnList chosen;

    void Awake()
    {
        UIEventListener.Get(BackButton).onClick = BackButtonFunc;
        UIEventListener.Get(PutOnButton).onClick = PutOnButtonFunc;
        UIEventListener.Get(TakeOffButton).onClick = TakeOffButtonFunc;
        EquipTemplate.gameObject.SetActive(false);
        EventSysteam.OnHeroEquipPartClick += ShowPart;
        EventSysteam.OnClickEquip += ChooseEquip;
    }

    void OnDestroy()
    {
        EventSysteam.OnHeroEquipPartClick -= ShowPart;
        EventSysteam.OnClickEquip -= ChooseEquip;
    }

    void BackButtonFunc(GameObject go)
    {
        EventSysteam.RaiseNotifySecondUI(gameObject, false);
    }

    private void ShowPart(EquipItem equipPart)
    {
        part = equipPart;
        chosen = null;
        PutOnButton.SetActive(false);
        TakeOffButton.SetActive(part.IsEquipInAvata == 1);
        EquipGrid.transform.RemoveAllChildImmediate();

        List<uint> worn = new List<uint>();
        foreach (List<EquipData> equips in HeroMgr.Instance.EquipmentGroupInHeroBody.Values)
        {
            foreach (EquipData data in equips)
            {
                if (data.equip != null)
                {
                    worn.Add(data.equip.ins_id);
                }
            }
        }
        string type = ((int)part.type).ToString();
        foreach (EquipmentInfo info in ForgeDataMgr.Instance.EquipmentInfos.Values)
        {
            if (worn.Contains(info.ins_id) || ConfigMgr.Instance.getValue(info.item_id, "type", "item_equipment") != type)
            {
                continue;
            }
            GameObject go = Instantiate(EquipTemplate.gameObject) as GameObject;
            go.name = info.ins_id.ToString();
            go.SetGridChild(EquipGrid.transform, true);
            EquipItemOnList item = go.GetComponent<EquipItemOnList>();
            item.EquipItemInstID = info.ins_id;
            item.EquipItemID = info.item_id;
            item.m_Icon.spriteName = HeroMgr.Instance.GetItemEquipment(info.item_id);
            item.m_Side.spriteName = Utils.GetEquipQ(info.quality);
            item.rechangeProData(info.main_property, info.sub_property);
        }
        EquipGrid.Reposition();
    }

    private void ChooseEquip(EquipItemOnList item)
    {
        chosen = item;
        PutOnButton.SetActive(true);
    }

    void PutOnButtonFunc(GameObject go)
    {
        HeroMgr.Instance.Send_c2s_put_on_equip_request(HeroMgr.Instance.CurrentHeroID, chosen.EquipItemInstID, (uint)part.Pos);
    }

    void TakeOffButtonFunc(GameObject go)
    {
        HeroMgr.Instance.Send_c2s_take_off_equip_request(HeroMgr.Instance.CurrentHeroID, (uint)part.Pos);
    }
}
