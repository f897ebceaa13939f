/*
 * Overlay on the kingdom thumbnail map that shows the kingdom header and buttons. The buttons
 * toggle the resource territory layer, member markers and alliance area, all drawn through
 * ThumbnailMgr. fillContent takes a WorldMapKingdomInfo, and InitPage fills labels, binds buttons
 * and collects paired level labels and scene tags through relvInfo. LateUpdate projects each level
 * tag onto its UI label every frame, and a coroutine reveals the labels one by one once the camera
 * stops. Turning on the resource layer hides the alliance area and the reverse, and a PlayerPrefs
 * flag centers the map on the castle only on the first open.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIThumbnail : UIBase
{
    private WorldMapKingdomInfo _info;
    /// <summary>
    /// Members start visible, and each press of Btn_Member flips this.
    /// </summary>
    private bool is_Mem_active = true;
    /// <summary>
    /// PlayerPrefs key; a stored 1 means the thumbnail was opened before.
    /// </summary>
    private string m_Have_Opend_This = "Have_Opend_Thum5";
    private bool is_League_active = false;
    /// <summary>
    /// Parallel to tagList: index i pairs a UI level label with its scene tag, and LateUpdate
    /// relies on equal order and count.
    /// </summary>
    private List<Transform> lvList = new List<Transform>();
    private List<Transform> tagList = new List<Transform>();
    private UIButton btn_Res;
    private GameObject lvInfo;//等级信息

    private readonly string UIAssetName = "ThumbnailUI";

    public UIThumbnail()
    {

    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(this.onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        _info = m_Data as WorldMapKingdomInfo;
        InitPage();
    }

    protected override void handleLanguage()
    {
        SetButtonText("Btn_Member", "btn13");
        SetButtonText("Btn_Resource", "btn12");
        SetButtonText("Btn_league", "btn11");
    }

    public override void ClickReturnBack()
    {
        OnReturn(null);
    }
    #region UI初始化

    public void InitPage()
    {
        Transform top_left = this.getChild("Top_left");
        UILabel[] lbl_entrance = new UILabel[top_left.childCount];
        string[] labels = new string[]
        { 
            "union_battle_29","world_info_16","world_info_17","world_info_18","world_info_19"
        };
        // Stops at the shorter of the child count and the five keys, so any extra children keep
        // their prefab text.
        for (int i = 0, n = lbl_entrance.Length; i < n && i < labels.Length; i++)
        {
            lbl_entrance[i] = this.getElement<UILabel>(top_left.GetChild(i), "Label");
            lbl_entrance[i].text = I18N.T(labels[i]);
        }

        this.getElement<UILabel>("Top/lbl_KingDom_name").text = string.Format("{0}#{1}", _info.kindom_name, _info._id);

        // A kingdom with no king shows a placeholder text after the label.
        if (_info.king_name != null)
        {
            this.getElement<UILabel>("Top/lbl_King_name").text = string.Format("{0}:{1}", I18N.T("country_exterior_5"), _info.king_name);
        }
        else
            this.getElement<UILabel>("Top/lbl_King_name").text =string.Format("{0}:{1}",I18N.T("country_exterior_5"),I18N.T("player_guide_10"));
        this.getElement<UILabel>("Top/lbl_protected_time").text = string.Format(I18N.T("map_2"), I18N.T("map_3"));

        UIButton btn_Return = this.getElement<UIButton>("Btn_Return");
        this.setButtonClickEvent(btn_Return, this, "OnReturn");

        btn_Res = this.getElement<UIButton>("Btn_Resource");
        this.setButtonClickEvent(btn_Res, this, "Set_Res_Pic_State");

        UIButton btn_mail = this.getElement<UIButton>("Btn_world_mail");
        this.setButtonClickEvent(btn_mail, this, "Goto_World_mail");

        UIButton btn_Member = this.getElement<UIButton>("Btn_Member");
        this.setButtonClickEvent(btn_Member, this, "Set_Member_State");

        UIButton btn_league = this.getElement<UIButton>("Btn_league");
        this.setButtonClickEvent(btn_league, this, "Set_League_State");

        // The alliance button is hidden when viewing a kingdom other than the player's own.
        if (DataMgr.CKingID != DataMgr.Instance.UserData.KingID)//只能查看自己城市的联盟
        {
            btn_league.gameObject.SetActive(false);
        }

        lvInfo = this.getChild("lvtags").gameObject;
        // The level panel stays hidden until the resource layer is turned on.
        lvInfo.SetActive(false);
        relvInfo();

        Set_PlayerPrefs();
   }
    private void Set_PlayerPrefs()
    {
        // GetInt returns 0 for a missing key, so the first open takes the else branch and stores
        // 1.
        int is_opend = PlayerPrefs.GetInt(m_Have_Opend_This);
        if (is_opend == 1)
        {
            ThumbnailMgr.Instance.m_Res_pic.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt(m_Have_Opend_This, 1);
            // Maps castle coordinates to a smooth position using 0.001953125 = 1/512: PosX 256
            // gives 0.5, PosX 0 gives 1 and PosX 512 gives 0.
            Drag_Zoommap.Instance.Set_Smooth_Pos(0.001953125f * (512 - DataMgr.Instance.GetCurCastleInfo().PosX),
              0.001953125f * (512 - DataMgr.Instance.GetCurCastleInfo().PosY));
        }
    }
    #endregion

    #region 显示领地
    private void Set_Res_Pic_State()
    {
        // The alliance area is hidden first, so both layers are never on together.
        HideLeagueState();
        // Toggles on the shared m_Res_pic active state, swapping the button sprite and the notice
        // text to match.
        if (ThumbnailMgr.Instance.m_Res_pic.activeSelf)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("map_5"));
            btn_Res.normalSprite = "Btn_ZiYuanDai";
            ThumbnailMgr.Instance.m_Res_pic.SetActive(false);
            lvInfo.SetActive(false);//不显示等级信息
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("map_7"));
            btn_Res.normalSprite = "Btn_ZiYuanDaihui";
            ThumbnailMgr.Instance.m_Res_pic.SetActive(true);
            EventMgr.Instance.DispatchEvent(new CoreEvent<string>((int)ECoreEventType.CLOSEINFO3D, "Don"));//关闭所有信息

            Transform lvTrans = UIMgr.Instance.SceneTagRoot.Find("lvInfotags").transform;
            // When isTop, the tag root is rotated 180 degrees on Y and its Y scale negated;
            // otherwise rotation is 0 and scale unchanged.
            int isT = Drag_Zoommap.isTop ? -1 : 1;
            lvTrans.transform.localRotation = Quaternion.Euler(lvTrans.localEulerAngles.x,
                !Drag_Zoommap.isTop ? 0 : -180, lvTrans.localEulerAngles.z);
            lvTrans.transform.localScale = new Vector3(lvTrans.localScale.x, isT*lvTrans.localScale.y, lvTrans.localScale.z);

            // Labels are hidden first so the coroutine can reveal them in sequence.
            for (int i = 0; i < lvList.Count;i++ )
            {
                Transform obj = lvList[i].transform;
                obj.gameObject.SetActive(false);
            }
            
            lvInfo.SetActive(true);//显示等级信息

            this.StopCoroutine(delayShowLvLable());
            this.StartCoroutine(delayShowLvLable());
        }
    }
    private void HideResPicState()
    {
        if (ThumbnailMgr.Instance.m_Res_pic.activeSelf)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("map_5"));
            btn_Res.normalSprite = "Btn_ZiYuanDai";
            ThumbnailMgr.Instance.m_Res_pic.SetActive(false);
            lvInfo.SetActive(false);//不显示等级信息
        }
    }

    private IEnumerator delayShowLvLable()
    {
        // Waits frame by frame until the camera finishes moving.
        while (Drag_Zoommap.isMovingTarget)
        {
            yield return null;
        }
        // Reveals labels 0.05 s apart, in list order when isTop and in reverse otherwise; six
        // labels take about 0.3 s.
        if (Drag_Zoommap.isTop)
        {
            for(int i = 0 ;i < lvList.Count;i++)
        {
            yield return new WaitForSeconds(0.05f);
            Transform obj = lvList[i].transform;
            obj.gameObject.SetActive(true);
       }
        }
        else
        {
            for (int i = lvList.Count-1; i >=0; i--)
            {
                yield return new WaitForSeconds(0.05f);
                Transform obj = lvList[i].transform;
                obj.gameObject.SetActive(true);
            }
        }
    }

    private void relvInfo()
    {
        Transform lvTrans = UIMgr.Instance.SceneTagRoot.Find("lvInfotags").transform;
        // Deactivates the scene tag root, whose children still serve as positions for projection.
        lvTrans.gameObject.SetActive(false);
        // Covers levels 1 to 6, found as children named "1lv" to "6lv".
        for(int i = 1;i < 7;i++)
        {
            Transform lv_seat = lvInfo.transform.Find(i+"lv");
            Transform lv_tagInfo = lvTrans.transform.Find(i + "lv");

            UILabel label = lv_seat.transform.Find("Lbl").GetComponent<UILabel>();
            // A pair is added only when both label and tag exist, which keeps the two lists
            // aligned.
            if (label == null || lv_tagInfo == null)
                continue;
            label.text = string.Format(I18N.T("world_info_20"), i);

            lvList.Add(lv_seat.transform);
            tagList.Add(lv_tagInfo);

        }
    }
    private void LateUpdate()
    {
        for (int i = 0; i < lvList.Count;i++ )
        {
            Transform t = lvList[i];
            // Re-projects each tag every frame so the labels follow the map camera.
            Vector3 screenPos = WorldToUI(tagList[i].transform.position);
            t.transform.position = screenPos;
        }
    }
    public Vector3 WorldToUI(Vector3 point)
    {
        // Converts a point from map camera world space to screen space, then to UI camera world
        // space; z is zeroed to keep the label on the UI plane.
        Vector3 temp = Drag_Zoommap.Instance.camera.WorldToScreenPoint(point);
        Vector3 world = UICamera.currentCamera.ScreenToWorldPoint(temp);
        world.z = 0;
        return world;
    }
    #endregion

    #region  显示联盟信息
    private void Goto_World_mail()
    {
        // Leaves for the world map: switches scene, turns off the zoom camera, hides the thumbnail
        // manager and closes this page.
        WorldSceneMgr.Instance.Enter_WorldMap();
        Drag_Zoommap.Instance.Close_camera();
        ThumbnailMgr.Instance.gameObject.SetActive(false);
        UIMgr.Instance.Close(EUIPage.UI_Thumbnail);
    }

    private void Set_Member_State()
    {
        if (is_Mem_active)
        {
            ThumbnailMgr.Instance.Show_League_Info(false);
        }
        else
        {
            ThumbnailMgr.Instance.Show_League_Info(true);
        }
        // Flipped after the call, so the first press hides the members.
        is_Mem_active = !is_Mem_active;
    }
    private void Set_League_State()
    {
        // Hides the resource layer first, the counterpart of HideLeagueState in Set_Res_Pic_State.
        HideResPicState();
        if (is_League_active)
        {
            ThumbnailMgr.Instance.Show_Area_Info(false);
        }
        else
        {
            ThumbnailMgr.Instance.Show_Area_Info(true);
        }
        is_League_active = !is_League_active;
    }

    private void HideLeagueState()
    {
        // Acts only when the area is shown, and clears the flag so the next league press reopens
        // it.
        if (is_League_active)
        {
            ThumbnailMgr.Instance.Show_Area_Info(false);
            is_League_active = false;
        }
    }
    #endregion

    private void OnReturn(GameObject go)
    {
        ThumbnailMgr.Instance.Close_ThumbUI();
    }
}
