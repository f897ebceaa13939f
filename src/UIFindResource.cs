/**
 *  资源查找界面
 * **/
using proto.new_message;
using UnityEngine;

public class UIFindResource : UIBase
{
    private readonly string UIAssetName = "Search_monsterUI";
    float orignY;
    /// <summary>
    /// Seven resource-type toggles taken from the first seven children of GameObject; a toggle's
    /// index sets resType, resId and the search table row i + 1 in OnToggleChanged.
    /// </summary>
    UIToggle[] toggles = new UIToggle[7];
    UISlider slider;
    UIInput input;
    UILabel lblLevel;
    UILabel lblTip;
    UILabel lblLimit;
    UIButton btnAdd;
    UIButton btnSubstract;

	private int resType;
    private int resId;//资源大类中涉及到具体id
    /// <summary>
    /// Highest selectable search level; starts at 6 and is replaced by the search table's num for
    /// the selected toggle.
    /// </summary>
    int levelLimit = 6;
    /// <summary>
    /// Margin subtracted from the background width before it is divided among the toggles in
    /// UpdatePosition.
    /// </summary>
    int side = 30;
	int spaceX;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void fillContent()
    {
        base.fillContent();
        //初始化资源类型
        Transform grid = getChild("GameObject");
        for (int i = 0; i < toggles.Length; i++)
        {
            // Toggles are taken by child order, so the first seven children of GameObject must
            // carry UIToggle in the intended order.
            toggles[i] = grid.GetChild(i).GetComponent<UIToggle>();
            toggles[i].onChange.Add(new EventDelegate(OnToggleChanged));
        }

        //等级滑动条
        slider = getElement<UISlider>("Bottom_info/Slider");
        input = getElement<UIInput>("Bottom_info/Input_Num");
        lblLevel = getElement<UILabel>("Bottom_info/Input_Num/Lbl_num");
        lblTip = getElement<UILabel>("Lbl_num");
        lblLimit = getElement<UILabel>("Bottom_info/Input_Num/Lbl_7");

        UIButton btnSearch = getElement<UIButton>("Btn");
        btnSearch.transform.FindChild("Lbl").GetComponent<UILabel>().text = I18N.T("find_info_1");
        lblLevel.text = I18N.T("building_info_level");
        UISprite coverBtn = getElement<UISprite>("MASK");
        btnAdd = getElement<UIButton>("Bottom_info/addBtn");
        btnSubstract = getElement<UIButton>("Bottom_info/subnBtn");

        UIEventListener.Get(btnSearch.gameObject).onClick = ClickBtnSearch;
        UIEventListener.Get(coverBtn.gameObject).onClick = ClickBg;

        setButtonClickEvent(btnAdd, this, "AddLevel");
        setButtonClickEvent(btnSubstract, this, "SubStractLevel");

        input.onChange.Add(new EventDelegate(OnInputChanged));
        slider.onChange.Add(new EventDelegate(OnSliderChanged));

        if (DataMgr.Instance.UserData.VIPTime > 0)
        {
            lblTip.text = I18N.T("search_1");
        }
        else
        {
            lblTip.text = string.Format(I18N.T("search_2"), DataMgr.Instance.UserData.Left_Find);
        }

        lblLimit.text = "/" + levelLimit;

        input.value = GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel.ToString();
    }

    protected override void afterFillContent()
    {
        base.afterFillContent();
        // Layout needs the bg width; UpdatePosition resets every toggle to scale 1, then the first
        // toggle is given the raised depths and 1.2 scale used for a selected toggle.
        UpdatePosition(getElement<UIWidget>("bg").width);
        toggles[0].GetComponent<UISprite>().depth = 6;
        toggles[0].transform.GetChild(0).GetComponent<UISprite>().depth = 5;
        toggles[0].transform.localScale = Vector3.one * 1.2f;
    }

    #region 点击事件
    void SubStractLevel()
    {
        // A cleared or non-numeric entry leaves the level as it is.
        int level;
        if (!int.TryParse(input.value, out level)) return;
        // Level 1 is the floor; e.g. input 3 becomes 2, which is saved and written back to the
        // input.
        if (level == 1) return;
        GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel = level - 1;
        input.value = GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel.ToString();
    }

    void AddLevel()
    {
        int level;
        if (!int.TryParse(input.value, out level)) return;
        // Stops at levelLimit; e.g. with limit 6, input 6 stays and 5 becomes 6.
        if (level >= levelLimit) return;
        GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel = level + 1;
        input.value = GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel.ToString();
    }

    void OnToggleChanged()
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            // Unselected toggles drop to depths 4 and 3 at normal scale; the selected one gets 6
            // and 5, scale 1.2, and sets the cap and search types.
            if (toggles[i].value == false)
            {
                toggles[i].transform.localScale = Vector3.one;
                toggles[i].GetComponent<UISprite>().depth = 4;
                toggles[i].transform.GetChild(0).GetComponent<UISprite>().depth = 3;
                continue;
            }

            toggles[i].GetComponent<UISprite>().depth = 6;
            toggles[i].transform.GetChild(0).GetComponent<UISprite>().depth = 5;
            toggles[i].transform.localScale = Vector3.one * 1.2f;

            // Row i + 1 of the search table gives the level cap; the slider is only recomputed
            // when the cap changes, mapping levels 1..limit onto 0..1, e.g. level 3 with limit 6
            // gives 2/5 = 0.4.
            int limit = int.Parse(ConfigMgr.Instance.getValue(i + 1, "num", "search"));
            if (levelLimit != limit)
            {
                levelLimit = limit;

                slider.value = (GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel - 1) * 1.0f / (levelLimit - 1);
            }

            // A saved level above the new cap is lowered to it and pushed to the input.
            if(GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel > levelLimit)
            {
                GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel = levelLimit;
                input.value = GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel.ToString();
            }
            lblLimit.text = "/" + levelLimit;
            
            // Toggle 0 maps to resType 5, toggle 1 to 4, toggles 2 to 6 to 6; below, resId is 1 to
            // 5 for toggles 2 to 6 and 0 for toggles 0 and 1.
            if(i==0)
            {
                resType=5;
            }
            else if (i == 1)
            {
				resType=4;
            }
            else
            {
                resType = 6;
            }

            //判断资源大类中
            if (i == 2)
            {
                resId = 1;
            }

            else if (i == 3)
            {
                resId = 2;
            }

            else if (i == 4)
            {
                resId = 3;
            }

            else if(i==5)
            {
                resId = 4;
            }
            else if(i==6)
            {
                resId = 5;
            }
            else
            {
                resId = 0;
            }
        }
    }

    void OnInputChanged()
    {
        int level;
        if (!int.TryParse(input.value, out level)) return;
        // Only the upper bound is clamped here; the value is saved and the slider moved to match.
        if (level > levelLimit) level = levelLimit;

        GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel = level;
        slider.value = (GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel - 1) * 1.0f / (levelLimit - 1);
    }

    void OnSliderChanged()
    {
        // Reverse of the level-to-slider mapping: e.g. slider 0.4 with limit 6 gives round(0.4 * 5
        // + 1) = 3.
        input.value = Mathf.RoundToInt(slider.value * (levelLimit - 1) + 1).ToString();
    }

    void ClickBtnSearch(GameObject go)
    {
        // The search starts from the camera drag's lx and ly, with the selected type, saved level
        // and resId; GetTargertResponse receives the reply bytes.
        int x = KindomSceneMgr.Instance.m_CameraDrag.lx;
        int y = KindomSceneMgr.Instance.m_CameraDrag.ly;

        NetMgr.Instance.SendFindMapObj(x, y, resType, GameMgr.Instance.m_playerprefsCfg.kingdomSerchLevel, GetTargertResponse,resId);
    }

    void GetTargertResponse(byte[] msg)
    {
        var info = Serialize.Gamelogic_Deserialize<s2c_Find_TarPoint_Response>(msg);
        // On error_id 0 the remaining find count is stored and the view jumps to the found point;
        // any other id is shown through PopupDialog.
        if (info.error_id == 0)
        {
            Log.E("PosX:{0},PosY:{1} left {2}", info.pos_x, info.pos_y, info.leftTime);
            DataMgr.Instance.UserData.Left_Find = info.leftTime;
            UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, info.pos_x, info.pos_y);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, info.error_id);
        }
    }

    void ClickBg(GameObject go)
    {
        HidePop();
    }

    public void HidePop()
    {
        Close();
    }
    #endregion

    void UpdatePosition(int width)
    {
        // Width minus side is cut into seven equal integer slots, with the division's remainder
        // split on both sides. E.g. width 500: itemWidth = 470 / 7 = 67, orignX = -250 + 0.5 =
        // -249.5, first center x = -249.5 + 15 + 33.5 = -201.
        int itemWidth = (width - side) / 7;
        float orignX = -width * 0.5f + (width - side - itemWidth * 7) * 0.5f;
        float x = orignX + side * 0.5f + itemWidth * 0.5f;

        for (int i = 0; i < 7; i++)
        {
            Transform obj = toggles[i].transform;
            obj.localPosition = new Vector3(x, 0, 0);
            obj.localScale = Vector3.one;
            obj.GetComponent<UIWidget>().width = itemWidth;

            // Each next toggle center sits one slot width to the right.
            x = x + itemWidth;
        }
    }

}
