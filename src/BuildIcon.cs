/*
 * Shows one building type's icon in the build list, and the icon's tint is its state. SetIconSp
 * resets the tint to black, and setSpritColor turns it white once a building of buildType exists.
 * Pressing the icon shows a tip whose text depends on that tint. Dragging it by at least 2 units
 * along either axis sends the current tip again with the pressed flag false.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildIcon : MonoBehaviour {

    public UISprite Lock;
    public UILabel BuildName;
    public UISprite Icon;
    public GameObject NumGroup;
    public UILabel NumLable;
    public int buildType=-1;
    private string tips=string.Empty;
    //拖动的时候取消提示
    void Awake()
    {
        // The added UIDragScrollView lets a drag that starts on the icon move the enclosing scroll
        // view.
        if (Icon)
            Icon.gameObject.AddComponent<UIDragScrollView>();//这样写导致ScrollView滑动事同时执行两边事件。

    }
	public void SetIconSp(string SpName,bool IsNumShow,string name)
    {
        Lock.gameObject.SetActive(false);
        BuildName.text = name;
        Icon.spriteName = SpName;
        SetNumShow(IsNumShow);
        Icon.MakePixelPerfect();
        Icon.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // Handlers are added with +=, so each further call to this method registers them again.
        UIEventListener.Get(Icon.gameObject).onPress += OnIconPressed;
        UIEventListener.Get(Icon.gameObject).onDrag += onDrag;
    }
    void onDrag(GameObject go, Vector2 ve) {

        if (Mathf.Abs(ve.x) >= 2 || Mathf.Abs(ve.y) >= 2)
        {
            UIMgr.Instance.ExplainTips(tips, false, Vector2.zero, TipDirection.Bottom2Top, true, Vector2.zero, true);

        }
       
    }
    void OnIconPressed(GameObject go, bool pressed)
    {
        // White means setSpritColor matched a built building of this type; any other tint takes
        // the not-built text branch.
        if (Icon.color == Color.white)
        {
            int BuildIconNumber = DataMgr.Instance.GetCityBuildCountByType(TownHallMgr.Instance.Castle.GUID, (BuildingType)buildType);
            List<CityBuildInfo> cityListData = DataMgr.Instance.GetCityBuildListByType(TownHallMgr.Instance.Castle.GUID, (BuildingType)buildType);
            int Lv = 0;
            // The tip shows the highest level among this type's buildings, e.g. levels 3, 5 and 2
            // give 5; an empty list leaves 0.
            for (int i = 0, max = cityListData.Count; i < max; i++)
            {
                if (cityListData[i].BuildLv > Lv)
                {
                    Lv = cityListData[i].BuildLv;
                }
            }
            tips = string.Format(I18N.T("btn_city_management_31"), BuildName.text, BuildIconNumber, Lv);
            UIMgr.Instance.ExplainTips(tips, pressed, new Vector2(0, go.transform.position.y), TipDirection.Bottom2Top, false, new Vector2(0, 60), false);
        }
        else
        {
            tips = I18N.T("btn_city_management_32");
            UIMgr.Instance.ExplainTips(tips, pressed, new Vector2(0, go.transform.position.y), TipDirection.Bottom2Top, false, new Vector2(0, 60), false);
        }
    }
    public void setSpritColor(int m_buildType, bool isShowNUM, int num)
    {
        // It is called once per existing building, so only calls whose type matches this icon
        // change it, and nothing here turns the tint back to black.
        if (m_buildType == buildType)
        {
            Icon.color = Color.white;
            if (isShowNUM)
            {
                NumGroup.SetActive(true);
                NumLable.text = num.ToString();//能建造的建筑数量，当前等级和已有的
            }
            else
            {
                NumGroup.SetActive(false);
            }
        }
    }
    void SetNumShow(bool IsShow)
    {
        // Black is the not-yet-built state that OnIconPressed checks against white.
        Icon.color = Color.black;
        if (IsShow)
        {
            NumGroup.SetActive(true);
        }
        else
        {
            NumGroup.SetActive(false);
        }
    }
}
