/*
 * Shows a panel about one map point: the player name, the grid name, coordinates, and the march
 * time from the current castle to that point at spy speed. The price label starts empty and is
 * filled when the Reconprice event fires. That event is subscribed in addEventListener and
 * unsubscribed in removeEventListener. The action button calls ReconMgr.requestRecon and then
 * closes the page. The background click and the back action both close it without sending
 * anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRecon_Request : UIBase
{
    private UISprite Icon;
    private UILabel playerName;
    private UILabel cityName;
    private UILabel coordinate;
    private UILabel priceLable;
    private UILabel TimeShow;
    private UIButton ReconButton;
    private Transform closeBG;
    /// <summary>
    /// Taken from the data passed to Open, so the caller must supply a PointInfo.
    /// </summary>
    private PointInfo point;
    private UILabel Title;
    private UILabel playerName_bg;
    private UILabel cityName_bg;
    private UILabel price_bg;
    private UILabel price_button_bg;
    private readonly string UIAssetName = "Recon_RequestUI";

    public UIRecon_Request()
    {
    }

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
        EventSysteam.Reconprice += ReconpriceFunc;
    }

    protected override void fillContent()
    {
        InitPage();
        InstInfo();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        EventSysteam.Reconprice -= ReconpriceFunc;
    }

    protected override void afterFillContent()
    {
    }

    public override void Dispose()
    {
        Icon = null;
        playerName = null;
        cityName = null;
        coordinate = null;
        priceLable = null;
        TimeShow = null;
        ReconButton = null;
        closeBG = null;

        Title = null;
        playerName_bg = null;
        cityName_bg = null;
        price_bg = null;
        price_button_bg = null;
        base.Dispose();
    }
    private void InitPage()
    {
        // A non-PointInfo argument throws here on the cast. A null argument leaves point null,
        // which then fails in InstInfo.
        point = (PointInfo)m_Data;
        Icon = getElement<UISprite>("Info/Heroicon");
        playerName = getElement<UILabel>("Info/lbl_name");
        cityName = getElement<UILabel>("Info/lbl_city");
        coordinate = getElement<UILabel>("Info/lbl_point");
        priceLable = getElement<UILabel>("Info/InfoBg/lbl_number");
        TimeShow = getElement<UILabel>("Btn_Recon/lbl_time");
        ReconButton = getElement<UIButton>("Btn_Recon");

        Title = getElement<UILabel>("Pop_BG/PosName");
        price_bg = getElement<UILabel>("Info/InfoBg/lbl_money");
        price_button_bg = getElement<UILabel>("Btn_Recon/Label");

        Title.text = I18N.T("btn_world_9");
        price_bg.text = I18N.T("scout_info_1");
        price_button_bg.text = I18N.T("btn_world_9");
        closeBG = getChild("CloseBG");

        UIEventListener.Get(ReconButton.gameObject).onClick = ReconButtonFunc;
        UIEventListener.Get(closeBG.gameObject).onClick = closeFunc;
    }
    public override void ClickReturnBack()
    {
        closeFunc(null);
    }
    private void closeFunc(GameObject ob)
    {
        UIMgr.Instance.Close(EUIPage.UI_Recon_Request);
    }
    public void ReconButtonFunc(GameObject ob)
    {
        // The request is sent before the page closes, so it goes out even though the price may not
        // have arrived yet.
        ReconMgr.Instance.requestRecon();
        Close();
    }
    private void InstInfo()
    {
        string cityNameStr = I18N.T("btn_city_management_4");
        string playerNameStr = I18N.T("union_25");//玩家名,
        playerName.text = string.Format("{0}{1}{2}", playerNameStr, ":", point.userName);
        // An empty grid name leaves the city line blank instead of showing a prefix with no name
        // after it.
        if (string.IsNullOrEmpty(point.grid_name))
        {
            cityName.text = string.Empty;
        }
        else
        {
            cityName.text = string.Format("{0}{1}{2}", cityNameStr, ":", point.grid_name);
        }

        // Wraps the coordinates in NGUI color and underline markup, and the [-] closes the color.
        coordinate.text = string.Format("[1C86EE][u]K:{0} X:{1} Y:{2}[/u][-]", point.kingid, point.GridX, point.GridY);
        // Stays blank until ReconpriceFunc receives a value.
        priceLable.text = string.Empty;

        UserCastleInfo castleInfo = DataMgr.Instance.GetCurCastleInfo();
        // Computes the time from the current castle's PosX and PosY to the point's grid position,
        // using spySpeed, and formats it with UIUsefulTool.
        int loc_time = March_Time_Compute.Get_March_Speed_Time(DataMgr.Instance.spySpeed, castleInfo.PosX, castleInfo.PosY, point.GridX, point.GridY);
        TimeShow.text = UIUsefulTool.FormatTimeStr(loc_time);
    }
    private void ReconpriceFunc(int value)
    {
        // Shows the raw integer as it arrives, with no formatting applied.
        priceLable.text = value.ToString();
    }
}
