/*
 * Shows one resource row of the hiring cost panel: the required amount against what the current
 * castle holds, with a tick when there is enough and otherwise a plus button that opens the
 * resource list page. typeID 1 to 5 stands for the NeedResyType value with the same number, which
 * is how the row finds its cost in EmployBarianMgr.Sub_NeedResNum and its flag in
 * IsResNeedAchieveGroup. SetInfo draws the row for a single unit. After that, slider changes and
 * main-menu refresh events redraw it through UpdataLableShow, which scales the cost by the
 * selected count.
 */
using UnityEngine;

public class GNeedItem : MonoBehaviour {

    //1、food(粮仓)；2、wood(木工厂)；3、stone(石匠铺)；4、iron(炼铁厂)；5、sliver(银矿场)
    public int typeID;
    public UISprite ICcon;
    public UILabel Title;
    public UILabel lbl_Content;
    public UISprite spr_GOk;
    public UIButton getButton;
    //自身拥有数量
    public long my_HaveCount;
    //所需数量
    public long Need_Count;
    //所需资源类型
    public EmployBarianMgr.NeedResyType NeedResyType;

    //滑动条变化值
    private int changeValue;
    public void Awake()
    {
        EventSysteam.Rechange_EmploySelectValue += new EventSysteam.Rechange_EmploySelectValueHandle(Rechange_EmploySelectValueFunc);
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.EID_MainMenuRefresh, OnRefreshResource);
    }
    public void  OnDestroy()
    {
        // Removing with a freshly created delegate works because delegates compare equal by target
        // and method, so the handler added in Awake is detached.
        EventSysteam.Rechange_EmploySelectValue -= new EventSysteam.Rechange_EmploySelectValueHandle(Rechange_EmploySelectValueFunc);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.EID_MainMenuRefresh, OnRefreshResource);
    }
    //滑动条变化值
    private void Rechange_EmploySelectValueFunc(int value)
    {
        // changeValue starts at 0, so until the first slider event UpdataLableShow shows a need of
        // 0.
        changeValue = value;
        UpdataLableShow();
    }
    public void AddButtonEvent()
    {
        // Assignment replaces any earlier onClick handler; getButtonFunc is attached to the button
        // only once this is called.
        UIEventListener.Get(getButton.gameObject).onClick = getButtonFunc;
    }

    //点击加号按钮
    private void getButtonFunc(GameObject ob)
    {
        string resName = string.Empty;
        if (typeID == 1)
        {
            resName = Res_Type.food.ToString();
        }
        if (typeID == 2)
        {
            resName = Res_Type.wood.ToString();
        }
        if (typeID == 3)
        {
            resName = Res_Type.stone.ToString();
        }
        if (typeID == 4)
        {
            resName = Res_Type.iron.ToString();
        }
        if (typeID == 5)
        {
            resName = Res_Type.sliver.ToString();
        }
        // A typeID outside 1 to 5 leaves resName empty, so no page opens.
        if(resName != string.Empty)
        {
            UIMgr.Instance.Open(EUIPage.UI_ResourseList,resName);
        }
    }
    //动态刷新资源的显示问题
    private void OnRefreshResource(CoreEvent<int> e)
    {
        if (NeedResyType == EmployBarianMgr.NeedResyType.None)
        { return; }
        
        // Only refresh events carrying 3 reload the held amount. Which castle resource is read
        // follows NeedResyType, not typeID.
        if (e.Data == 3)
        {
            if (NeedResyType == EmployBarianMgr.NeedResyType.food)
            {
                my_HaveCount = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Res_food.CurrentNum;
            }
            if (NeedResyType == EmployBarianMgr.NeedResyType.wood)
            {
                my_HaveCount = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Res_wood.CurrentNum;
            }
            if (NeedResyType == EmployBarianMgr.NeedResyType.stone)
            {
                my_HaveCount = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Res_stone.CurrentNum;
            }
            if (NeedResyType == EmployBarianMgr.NeedResyType.iron)
            {
                my_HaveCount = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Res_iron.CurrentNum;
            }
            if (NeedResyType == EmployBarianMgr.NeedResyType.sliver)
            {
                my_HaveCount = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Res_sliver.CurrentNum;
            } 
           UpdataLableShow();
        }
    }

    //设置信息  所需资源类型
    public void SetInfo(EmployBarianMgr.NeedResyType needResyType)
    {
        // Title and icon are chosen by typeID, while the stored NeedResyType drives
        // OnRefreshResource; the two are set independently.
        NeedResyType = needResyType;
        string type1ORtype = string.Empty;
        if (typeID == 1)
        {
            type1ORtype = "Need_Food";
            Title.text = I18N.T("45");
        }
        if (typeID == 2)
        {
            type1ORtype = "Need_Wood";
            Title.text = I18N.T("46");
        }
        if (typeID == 3)
        {
            type1ORtype = "Need_Stone";
            Title.text = I18N.T("47");
        }
        if (typeID == 4)
        {
            type1ORtype = "Need_Iron";
            Title.text = I18N.T("48");
        }
        if (typeID == 5)
        {
            type1ORtype = "Need_Silver";
            Title.text = I18N.T("49");
        }

        ICcon.spriteName = type1ORtype;

        // Compares against a single unit's cost and stores the result in the manager's flag for
        // this typeID, if CreatResItmeByArmyID created one. With a need of 125 and 450 held, the
        // label is "[381600]125/450[-]". With a need of 500 and 450 held, it is
        // "[FF2200]500[-][381600]/450[-]". The N0 format adds digit grouping for the current
        // culture.
        if (my_HaveCount >= Need_Count)
        {
            string temp = string.Format("[{0}]{1}{2}{3}[-]", "381600", Need_Count.ToString("N0"), "/", my_HaveCount.ToString("N0"));
            lbl_Content.text = temp;
            spr_GOk.gameObject.SetActive(true);
            getButton.gameObject.SetActive(false);
            if (EmployBarianMgr.Instance.IsResNeedAchieveGroup.ContainsKey(typeID))
            {
                EmployBarianMgr.Instance.IsResNeedAchieveGroup[typeID] = true;
            }
        }
        else
        {
            string temp = string.Format("[{0}]{1}[-][{2}]{3}{4}[-]", "FF2200", Need_Count.ToString("N0"), "381600", "/", my_HaveCount.ToString("N0"));
            lbl_Content.text = temp;
            spr_GOk.gameObject.SetActive(false);
            getButton.gameObject.SetActive(true);
            if (EmployBarianMgr.Instance.IsResNeedAchieveGroup.ContainsKey(typeID))
            {
                EmployBarianMgr.Instance.IsResNeedAchieveGroup[typeID] = false;
            }
        }
    }

    //更新显示
    public void UpdataLableShow()
    {
        // A resource missing from the current cost table leaves the row as it was. This method
        // never updates the flags in IsResNeedAchieveGroup.
        if (EmployBarianMgr.Instance.Sub_NeedResNum.ContainsKey((EmployBarianMgr.NeedResyType)typeID))
        {
            Need_Count = EmployBarianMgr.Instance.Sub_NeedResNum[(EmployBarianMgr.NeedResyType)typeID];
            //需求数量变化
            long numD = Need_Count * changeValue;
            if (my_HaveCount >= numD)
            {
                string temp = string.Format("[{0}]{1}{2}{3}[-]", "381600", numD.ToString("N0"), "/", my_HaveCount.ToString("N0"));
                lbl_Content.text = temp;
                spr_GOk.gameObject.SetActive(true);
                getButton.gameObject.SetActive(false);
            }
            else
            {
                string temp = string.Format("[{0}]{1}[-][{2}]{3}{4}[-]", "FF2200", numD.ToString("N0"), "381600", "/", my_HaveCount.ToString("N0"));
                lbl_Content.text = temp;
                spr_GOk.gameObject.SetActive(false);
                getButton.gameObject.SetActive(true);
            }
        }
    }
}
