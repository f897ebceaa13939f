/*
 * Drives the on-map button panel used while a castle or alliance building is being moved or placed
 * in the kingdom scene. Open loads the TouchPanel_MovedUI asset. fillContent then reads the mode
 * from m_Data into m_Type, shares it with KindomSceneMgr as Move_Castle_Model and builds one of
 * three button layouts. Scene events keep the panel in step: 451 reports a new position, 452
 * toggles button availability, 353 reports a successful spell release and 513 asks the panel to
 * close. Each of those exits goes through Close_Page, which closes the UI and resets the scene's
 * move state.
 */
using UnityEngine;

public class UITouchPanel_Moved : UIBase
{
    readonly string UIAssetName = "TouchPanel_MovedUI";
    /// <summary>
    /// Mode from m_Data. 1 and 4 build the alliance layout, 2, 3, 6 and 7 the march layout, and any
    /// other value the inner-city build layout.
    /// </summary>
    private int m_Type;//二级按钮类型
    /// <summary>
    /// Set by Click_Top_Button and read by Magic_Move, Set_Button_State and Open_PropPanel. It
    /// stays 0 until a top button is pressed.
    /// </summary>
    private int m_State;//[0,表示静止,1,表示行军]
    /// <summary>
    /// Button container that Move_Btn slides up and down. The march and build layouts look up their
    /// buttons under it.
    /// </summary>
    private GameObject m_TweenPos;//待移动物体
    private Transform m_move_UI;
    /// <summary>
    /// Holds Btn_Prop in the march and alliance layouts, and the Top/Btn_Move button in the build
    /// layout. Every layout assigns it, and Set_Button_State enables it straight from its flag.
    /// </summary>
    private UIButton m_Btn_Prop;//道具按钮
    /// <summary>
    /// Assigned only in the march layout and null otherwise, which is why Set_Button_State checks
    /// it before use.
    /// </summary>
    private UIButton m_Btn_Magic;//道具按钮 
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(353, Release_10029_Success);
        EventMgr.Instance.AddEventListener<Vctor2>(451, Set_Player_Build_Pos_Event);
        EventMgr.Instance.AddEventListener<bool>(452, Set_Button_State_Event);
        EventMgr.Instance.AddEventListener<bool>(513, Close_UIPage);
    }

    protected override void fillContent()
    {
        KindomSceneMgr.Instance.m_CameraDrag.pre_movex = -1;
        KindomSceneMgr.Instance.m_CameraDrag.pre_movey = -1;
        // m_Data must be a boxed int; the unboxing cast throws otherwise.
        m_Type = (int)m_Data;
        KindomSceneMgr.Instance.Move_Castle_Model = m_Type;
        InitFields();
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(353, Release_10029_Success);
        EventMgr.Instance.RemoveEventListener<Vctor2>(451, Set_Player_Build_Pos_Event);
        EventMgr.Instance.RemoveEventListener<bool>(452, Set_Button_State_Event);
        EventMgr.Instance.RemoveEventListener<bool>(513, Close_UIPage);
    }

    private void InitFields()
    {
        m_TweenPos = getChild("PlayerBuild/Btn_Panel/Tweenpos").gameObject;
        // Alliance modes also ask the scene to create the alliance move model before the panel
        // shows.
        if (m_Type == 1 || m_Type == 4)
        {
            Init_League();
            KindomSceneMgr.Instance.Creat_Alliance_Move_Model();
        }
        else if (m_Type == 2 || m_Type == 3 || m_Type == 6 || m_Type == 7)
        {
            Inti_Player_Move();
        }
        else
        {
            Init_Player_Build();
        }
    }

    private void Inti_Player_Move()
    {
        m_move_UI = getChild("PlayerBuild");
        UIButton m_Btn_Cancle = this.getElement<UIButton>(m_TweenPos.transform, "Top/Btn_Cancel");
        this.getElement<UILabel>(m_Btn_Cancle.transform, "lbl_Name").text = I18N.T("research_btn_2");
        setButtonClickEvent(m_Btn_Cancle, this, "Close_Page");
        //行军
        UIButton m_Btn_Move = this.getElement<UIButton>(m_TweenPos.transform, "Top/Btn_Move");
        this.getElement<UILabel>(m_Btn_Move.transform, "lbl_Name").text = I18N.T("btn_world_1");
        setButtonClickEvent(m_Btn_Move, this, "Click_Top_Button", 0);
        UIButton m_Btn_Mass = this.getElement<UIButton>(m_TweenPos.transform, "Top/Btn_Mass");
        this.getElement<UILabel>(m_Btn_Mass.transform, "lbl_Name").text = I18N.T("btn_world_26");
        setButtonClickEvent(m_Btn_Mass, this, "Click_Top_Button", 1);
        // Mass stays enabled only for a player in a league (LeagueID not 0) whose league castle
        // state is 1.
        if (DataMgr.Instance.UserData.LeagueID == 0 || DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State != 1)
        {
            m_Btn_Mass.isEnabled = false;
        }
        //召回
        UIButton m_Btn_Back = this.getElement<UIButton>(m_TweenPos.transform, "bottom/Btn_Back");
        this.getElement<UILabel>(m_Btn_Back.transform, "lbl_Name").text = I18N.T("magic_name_17");
        // Back passes -1, sliding the panel down by the same step Click_Top_Button moved it up.
        setButtonClickEvent(m_Btn_Back, this, "Move_Btn", -1);
        //法术
        m_Btn_Magic = this.getElement<UIButton>(m_TweenPos.transform, "bottom/Btn_Spell");
        this.getElement<UILabel>(m_Btn_Magic.transform, "lbl_Name").text = I18N.T("btn_city_10");
        setButtonClickEvent(m_Btn_Magic, this, "Magic_Move");
        //道具
        m_Btn_Prop = this.getElement<UIButton>(m_TweenPos.transform, "bottom/Btn_Prop");
        this.getElement<UILabel>(m_Btn_Prop.transform, "lbl_Name").text = I18N.T("item_info_1");
        setButtonClickEvent(m_Btn_Prop, this, "Open_PropPanel");
        Set_Sprite_Scale(m_move_UI.FindChild("sprite"));
        // For these march modes Set_Player_Build_Pos does nothing, because it only acts for modes
        // 1 and 4.
        Set_Button_State(KindomSceneMgr.Instance.can_move_castle);
        Set_Player_Build_Pos(new Vctor2(KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly));
        m_move_UI.gameObject.SetActive(true);
    }

    /// <summary>
    /// 初始化玩家内城建筑移动功能
    /// </summary>
    private void Init_Player_Build()
    {
        m_move_UI = getChild("PlayerBuild");
        UIButton m_Btn_Cancle = this.getElement<UIButton>(m_TweenPos.transform, "Top/Btn_Cancel");
        this.getElement<UILabel>(m_Btn_Cancle.transform, "lbl_Name").text = I18N.T("research_btn_2");
        setButtonClickEvent(m_Btn_Cancle, this, "Close_Page");
        // Btn_Mass is hidden in this layout, so Cancel and the relocate button are placed 50 units
        // either side of centre.
        m_Btn_Cancle.transform.localPosition = new Vector3(-50f, 0f, 0f);
        //迁城
        m_Btn_Prop = this.getElement<UIButton>(m_TweenPos.transform, "Top/Btn_Move");
        this.getElement<UILabel>(m_Btn_Prop.transform, "lbl_Name").text = I18N.T("btn_world_21");
        m_Btn_Prop.transform.GetComponent<UISprite>().spriteName = "btn_world_21";
        setButtonClickEvent(m_Btn_Prop, this, "Open_UI_RaceSelect");
        m_Btn_Prop.transform.localPosition = new Vector3(50f, 0f, 0f);
        m_TweenPos.transform.FindChild("Top/Btn_Mass").gameObject.SetActive(false);
        Set_Sprite_Scale(m_move_UI.FindChild("sprite"));
        Set_Button_State(KindomSceneMgr.Instance.can_move_castle);
        Set_Player_Build_Pos(new Vctor2(KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly));
        m_move_UI.gameObject.SetActive(true);
    }

    public override void ClickReturnBack()
    {
        Close_Page(null);
    }

    /// <summary>
    /// 初始化联盟建筑移动功能
    /// </summary>
    private void Init_League()
    {

        m_move_UI = getChild("AllianceBuild");
        UIButton m_Btn_Cancle = this.getElement<UIButton>(m_move_UI, "Btn_Cancel");
        m_Btn_Prop = this.getElement<UIButton>(m_move_UI, "Btn_Prop");
        this.getElement<UILabel>(m_Btn_Cancle.transform, "lbl_Name").text = I18N.T("research_btn_2");
        // Mode 1 opens the prop panel. Mode 4 turns the button into an alliance-castle create
        // button at the current drag cell.
        if (m_Type == 1)
        {
            this.getElement<UILabel>(m_Btn_Prop.transform, "lbl_Name").text = I18N.T("item_info_1");
            setButtonClickEvent(m_Btn_Prop, this, "Open_PropPanel");
        }
        else
        {
            this.getElement<UILabel>(m_Btn_Prop.transform, "lbl_Name").text = I18N.T("btn_world_23");
            m_Btn_Prop.transform.GetComponent<UISprite>().spriteName = "btn_world_3";
            setButtonClickEvent(m_Btn_Prop, this, "BtnCreat_AllianceCastle");
        }
        setButtonClickEvent(m_Btn_Cancle, this, "Close_Page");
        Set_Button_State(KindomSceneMgr.Instance.can_move_castle);
        Set_Player_Build_Pos(new Vctor2(KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly));
        m_move_UI.gameObject.SetActive(true);

    }

    /// <summary>
    /// 按城堡等级设置UISprite的图片
    /// </summary>
    /// <param name="_Transform">目标物体Transform</param>
    private void Set_Sprite_Scale(Transform _Transform)
    {
        UISprite m_UISprite = _Transform.GetComponent<UISprite>();
        int m_Level = DataMgr.Instance.GetCurCastleInfo().Level;
        // The sprite name comes from ConfigMgr, looked up with the current castle's level.
        m_UISprite.spriteName = ConfigMgr.Instance.getValue(m_Level, "model", "city_level");
    }


    /// <summary>
    /// 通用框架的位置信息回调
    /// </summary>
    /// <param name="_vec"></param>
    private void Set_Player_Build_Pos(Vctor2 _vec)
    {
        // Only the alliance modes refresh the scene's alliance castle model. Other modes ignore
        // the position.
        if (m_Type == 1 || m_Type == 4)
        {
            KindomSceneMgr.Instance.Update_Allian_Castel_Model_Pos();
        }
    }



    private void Set_Player_Build_Pos_Event(CoreEvent<Vctor2> e)
    {
        Set_Player_Build_Pos(e.Data);
    }

    private void Magic_Move(GameObject go)
    {
        // While static (m_State 0) it requests skill 10029, otherwise 10059. Both target the
        // camera drag's current lx, ly for the current castle.
        if (m_State == 0)
        {
            NetMgr.Instance.UINetMagicMsg.Skill_release_Request(10029u, DataMgr.CCastleGuid, KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly);
        }
        else
        {
            NetMgr.Instance.UINetMagicMsg.Skill_release_Request(10059u, DataMgr.CCastleGuid, KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly);
        }
    }

    private void Open_PropPanel(GameObject go)
    {
        Vctor2 point = new Vctor2();
        // Mode and march state are packed into a Vctor2 for UI_MoveCastel, for example mode 2
        // after pressing Mass gives (2, 1).
        point.x = m_Type;
        point.y = m_State;
        UIMgr.Instance.Open(EUIPage.UI_MoveCastel, point);
        Close_Page(gameObject);
    }

    private void Open_UI_RaceSelect(GameObject go)
    {
        UIMgr.Instance.Open(EUIPage.UI_RaceSelect, true);
        Close_Page(gameObject);
    }

    private void Close_Page(GameObject go)
    {
        // After closing, the scene's land markers are cleared and its move model reset.
        Close();
        KindomSceneMgr.Instance.Clear_Land_From_Dic();
        KindomSceneMgr.Instance.Reset_Move_Model();
    }

    private void Close_UIPage(CoreEvent<bool> e)
    {
        Close_Page(gameObject);
    }

    /// <summary>
    /// 在世界地图上应用撤防指令10029 成功的回调
    /// </summary>
    /// <param name="e"></param>
    private void Release_10029_Success(CoreEvent<bool> e)
    {
        // The effect is switched off, moved to the panel's position and switched on again, and
        // then the panel closes.
        KindomSceneMgr.Instance.mUI_effect[KindomSceneMgr.Instance.AssetName9].SetActive(false);
        KindomSceneMgr.Instance.mUI_effect[KindomSceneMgr.Instance.AssetName9].transform.position = m_move_UI.transform.position;
        KindomSceneMgr.Instance.mUI_effect[KindomSceneMgr.Instance.AssetName9].SetActive(true);
        Close_Page(gameObject);
    }

    private void Set_Button_State_Event(CoreEvent<bool> e)
    {
        Set_Button_State(e.Data);
    }
    /// <summary>
    /// 设置操作盘按钮可用状态
    /// </summary>
    /// <param name="_state">true,表示可用,false,表示不可用</param>
    private void Set_Button_State(bool _state)
    {
        // While marching (m_State 1) the spell button is enabled only for modes 6 and 7, and while
        // static only for 2 and 7, in both cases only when _state is true. For example, mode 2
        // after pressing Mass disables it.
        if (m_Btn_Magic != null)
        {
            if (m_State == 1)
            {
                if ((m_Type == 6 || m_Type == 7) && _state)
                {
                    m_Btn_Magic.isEnabled = true;
                }
                else
                {
                    m_Btn_Magic.isEnabled = false;
                }
            }
            else
            {
                if ((m_Type == 2 || m_Type == 7) && _state)
                {
                    m_Btn_Magic.isEnabled = true;
                }
                else
                {
                    m_Btn_Magic.isEnabled = false;
                }
            }
        }

        m_Btn_Prop.isEnabled = _state;
    }


    /// <summary>
    ///  建造联盟旗帜按钮
    /// </summary>
    private void BtnCreat_AllianceCastle()
    {
        // Requests an alliance castle at the camera drag's current cell and closes at once,
        // without waiting for a reply.
        NetMgr.Instance.NetMsgAllianceCastle.Creat_League_Castle_Request(KindomSceneMgr.Instance.m_CameraDrag.lx, KindomSceneMgr.Instance.m_CameraDrag.ly);
        Close_Page(gameObject);
    }

    private void Click_Top_Button(int _state)
    {
        // The march state is stored both here and in KindomSceneMgr.m_State_Move_Mass before the
        // scene refreshes, then the panel slides up one step.
        m_State = _state;
        KindomSceneMgr.Instance.m_State_Move_Mass = _state;
        KindomSceneMgr.Instance.Update_After_Get_Data();
        Move_Btn(1);
    }

    private void Move_Btn(int _type)
    {
        // Each call shifts the panel vertically by 77.4 × 0.001757469 ≈ 0.136 world units times
        // _type. +1 raises it and -1 lowers it, animated by iTween over 0.3 s.
        Vector3 vec = m_TweenPos.transform.position + new Vector3(0, 77.4f, 0) * 0.001757469f * _type;
        iTween.MoveTo(m_TweenPos, vec, 0.3f);
    }


}
