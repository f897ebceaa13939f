/*
 * Popup that lets the player dismiss part of one troop type, given a reserveService_Item as data.
 * Awake sets the asset name that Open loads. fillContent then binds the widgets, shows the troop's
 * icon, name, description and stat grid, and wires a slider and a text input that mirror each
 * other. Both change handlers enable the fire button only for a count above zero. ClickFire
 * subscribes a one-shot response handler and sends the count, and that handler closes the popup
 * once the server answers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class UIFiringTroopsPOP : UIBase
{
    private reserveService_Item _data;

    private UILabel lblTitle;
    private UISprite sprArmyIcon;
    private UILabel lblArmyName;
    private UILabel lblArmyDesc;
    private UILabel lblArmyCount;
    private UISlider slider;
    private UIInput input;
    private UIButton btnFire;

    public UIFiringTroopsPOP()
        : base()
    { }

    void Awake()
    {
        // Must run before Open, which passes anb to the asset loader.
        anb = "FiringTroopsPOP";
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", anb);
    }

    public override void ClickReturnBack()
    {
        // When IsMax() is false the return action is ignored and the popup stays open.
        if (!IsMax())
            return;
        Close(); 
    }

    protected override void fillContent()
    {
        base.fillContent();

        _data = m_Data as reserveService_Item;

        lblTitle = getElement<UILabel>("Bg/Lbl-title");
        sprArmyIcon = getElement<UISprite>("Top_info/Icon");
        lblArmyName = getElement<UILabel>("Top_info/Lbl_name");
        lblArmyDesc = getElement<UILabel>("Top_info/Lbl_Thenumberof");
        lblArmyCount = getElement<UILabel>("Top_info/Lbl_num");
        slider = getElement<UISlider>("NumSlider");
        input = getElement<UIInput>("NumSlider/spr_Input");
        btnFire = getElement<UIButton>("Btn_Train");

        lblTitle.text = I18N.T("army_info_34");   

        army_num_info info = _data.Info;
        int _armyid = info.config_id;
        
        sprArmyIcon.spriteName = reserveServiceMgr.Instance.GetArmyIconRes(_armyid); 
        lblArmyName.text = reserveServiceMgr.Instance.GetArmyTypeName(_armyid);
        lblArmyDesc.text = I18N.T(ConfigMgr.Instance.getValue(_armyid, "description_key", "fight_arms"));

        // The slider is reset before the input listener is attached, so any change event from this
        // reset reaches only OnSliderChanged.
        slider.onChange.Add(new EventDelegate(this, "OnSliderChanged"));
        slider.value = 0f;

        RefreshUI();

        input.onChange.Add(new EventDelegate(this, "OnInputChanged"));

        //btn
        setButtonDisable(btnFire, I18N.T("army_info_8"));
        // The button starts disabled by the call above, and the change handlers enable it once the
        // count is positive.
        setButtonClickEvent(btnFire, this, "ClickFire");

        // maskClick
        UIEventListener.Get(getChild("Mask").gameObject).onClick = (GameObject go) =>
        {
            Close();
        };
    }

    private void RefreshUI()
    {
        army_num_info info = _data.Info;
        int _armyid = info.config_id;
        // grid
        Transform grid = getChild("Grid");
        // Stats come from the fight_arms config line for this troop; every key read below must
        // exist in it, or the dictionary lookup throws.
        Dictionary<string, string> dic = ConfigMgr.Instance.getLine(_armyid, "fight_arms");
        Transform child;
        // Count shown in the header, taken from the item passed in.
        int armycount = info.normal_count;
        lblArmyCount.text = string.Format("{0}:{1}", I18N.T("army_info_28") , StringExtend.ToPermil(armycount));
        UserCastleInfo castleinfo = DataMgr.Instance.GetCurCastleInfo();
        // A separate count read from the current castle, shown in the right column of row 3.
        int armycount2 = castleinfo.GetTroopNormalNum(_armyid.ToString());

        // Fills five rows of two name/value pairs each; the switch picks the pair for row i.
        for (int i = 0; i < 5; i++)
        {
            child = getChild(grid, "Info_group" + i);
            UILabel l1 = getElement<UILabel>(child, "Bg1/Label_Name");
            UILabel l2 = getElement<UILabel>(child, "Bg1/Label_Number");
            UILabel l3 = getElement<UILabel>(child, "Bg2/Label_Name");
            UILabel l4 = getElement<UILabel>(child, "Bg2/Label_Number");

            switch (i)
            {
                case 0:
                    l1.text = I18N.T("army_details_1");
                    l2.text = dic["hp"];
                    l3.text = I18N.T("army_details_6");
                    l4.text = dic["weight"];
                    break;
                case 1:
                    l1.text = I18N.T("army_details_2");
                    // The single atk value appears in row 1 or row 2 depending on the first
                    // character of atktype; e.g. atktype "2" shows 0 here and atk in row 2.
                    l2.text = dic["atktype"].StartsWith("1") ? dic["atk"] : "0";
                    l3.text = I18N.T("army_details_7");
                    l4.text = dic["speed"];
                    break;
                case 2:
                    l1.text = I18N.T("army_details_3");
                    l2.text = dic["atktype"].StartsWith("2") ? dic["atk"] : "0";
                    l3.text = I18N.T("army_details_8");
                    l4.text = dic["fightvalue"];
                    break;
                case 3:
                    l1.text = I18N.T("army_details_4");
                    l2.text = dic["def1"];
                    l3.text = I18N.T("army_details_9");
                    l4.text = armycount2.ToString("N0");
                    break;
                case 4:
                    l1.text = I18N.T("army_details_5");
                    l2.text = dic["def2"];
                    l3.text = I18N.T("army_details_10");
                    l4.text = dic["Maintenancecosts"];
                    break;
            }
        }
    }

    private void OnSliderChanged()
    {
        // Maps the slider fraction to a whole count, e.g. 0.5 of 250 gives 125.
        input.value = Mathf.RoundToInt(_data.Info.normal_count * slider.value).ToString();
        if (int.Parse(input.value) > 0)
            setButtonEnable(btnFire);
        else
            setButtonDisable(btnFire);
    }

    private void OnInputChanged()
    {
        // An emptied field is reset to 0 so the parse below gets a number.
        if (string.IsNullOrEmpty(input.value))
            input.value = "0";
        int val = int.Parse(input.value);
        // A value above the available count snaps back to it (typing 300 with 200 available gives
        // 200); otherwise the slider follows, e.g. 50 of 200 sets it to 0.25.
        if (val > _data.Info.normal_count)
        {
            input.value = _data.Info.normal_count.ToString();
        }
        else
        {
            slider.value = (float)val / (float)_data.Info.normal_count;
        }

        if (int.Parse(input.value) > 0)
            setButtonEnable(btnFire);
        else
            setButtonDisable(btnFire);
    }

    private void ClickFire()
    {
        // Removing before adding keeps a single subscription even if the button is pressed again
        // before the response arrives.
        EventSysteam.OnFireArmy -= OnFireArmy;
        EventSysteam.OnFireArmy += OnFireArmy;

        // The count sent is the current input text.
        NetMgr.Instance.UINetCastleMsg.Send_TrainOrTrap_Request(DataMgr.CCastleGuid, _data.Info.config_id, int.Parse(input.value), DataMgr.Instance.CSGridInfo.CityLandID, 1);
    }

    private void OnFireArmy(s2c_create_fire_army_trap_response resp)
    {
        // Unsubscribes first so the handler runs once per request.
        EventSysteam.OnFireArmy -= OnFireArmy;
        Close();
    }
}
