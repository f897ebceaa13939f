/*
 * Hero image selection page built on UIBase. Open loads the HeroImageSelectUI prefab from the
 * ui.ab bundle with onLoadRes as the callback. fillContent finds the model parent, icon grid, head
 * icon template and effect panel. It then clones one head icon per hero into the grid and loads
 * the female hero model under modelParent. Head icon clicks arrive through HeroHeadIconOnClick,
 * which addEventListener subscribes and removeEventListener removes.
 */
using UnityEngine;
using System.Collections.Generic;
using proto;
using proto.new_message;


public class UIHeroImageSelect : UIBase
{
    #region 成员变量

    private readonly string UIAssetName = "HeroImageSelectUI";
    private Transform modelParent;
    private UIGrid Icon_Grid;
    private GameObject headIcon;
	public UIPanel EffGroup;

    /// <summary>
    /// Caches instantiated models by hero id so that CreatOrShow3Dmodle builds each one at most
    /// once. ModelPathGroup supplies the Resources path for each hero id.
    /// </summary>
    private Dictionary<uint,GameObject> DCHeroGroup = new Dictionary<uint, GameObject>();
    private Dictionary<uint, string> ModelPathGroup = new Dictionary<uint, string>();

    private string Path = "Hero/";

    private string Hero_Female = "Hero_Female";

    #endregion

    #region 公开方法
    public override void ClickReturnBack()
    {
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventSysteam.HeroHeadIconOnClick += HeroHeadIconOnClickFunc;
    }

    protected override void fillContent()
    {
        InitPage();

        CreatHeroIcon(TestHeroData());

        Creat3Dmodle();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        EventSysteam.HeroHeadIconOnClick -= HeroHeadIconOnClickFunc;
    }

    protected override void afterFillContent()
    {
    }

    /// <summary>
    /// Drops these references before base.Dispose. DCHeroGroup and ModelPathGroup are left
    /// untouched.
    /// </summary>
    public override void Dispose()
    {
        EffGroup = null;
        modelParent = null;
        Icon_Grid = null;

        base.Dispose();
    }

    #endregion

    #region 初始化

    void InitPage()
    {
        modelParent = getChild("modelParent");
        Icon_Grid = this.getElement<UIGrid>("ScrollView/UIGrid");
        headIcon = getChild("headIcon").gameObject;
        EffGroup = this.getElement<UIPanel>("FX_HeroShow");
		EffGroup.gameObject.transform.SetMaterialRenderQueue(4500);
    }

    /// <summary>
    /// Each clone gets its hero's id. The click event is raised right after the first clone's id is
    /// set, so that clone starts out selected. repositionNow asks the NGUI grid to lay out the new
    /// children.
    /// </summary>
    void CreatHeroIcon(List<Hero> HeroGroup)
    {
        for (int i = 0; i < HeroGroup.Count; i++)
        {
            GameObject Icon = Instantiate(headIcon) as GameObject;
            Icon.transform.parent = Icon_Grid.transform;
            Icon.transform.localPosition = Vector3.zero;
            Icon.transform.localScale = Vector3.one;
            Icon.GetComponent<HeroHeadIcon>().HeroID = HeroGroup[i].HeroID;
            if (i == 0)
            {
                EventSysteam.RaiseHeroHeadIconOnClick(HeroGroup[i].HeroID);
            }
        }
        Icon_Grid.repositionNow = true;
    }

    void Creat3Dmodle()
    {
        // Loads Hero/Hero_Female from Resources, parents it under modelParent and resets its local
        // position and scale.
        GameObject HeroMode = Instantiate(Resources.Load(Path + Hero_Female)) as GameObject;
        HeroMode.transform.parent = modelParent;
        HeroMode.transform.localPosition = Vector3.zero;
        HeroMode.transform.localScale = Vector3.one;
        HeroMode.transform.localRotation = default(Quaternion);
    }

    /// <summary>
    /// Hides every cached model, then shows the one for heroID, instantiating it from
    /// ModelPathGroup on the first request; heroID must have a path there. Showing 1002, then 1003,
    /// then 1002 again creates two instances, and the second call for 1002 reactivates the cached
    /// one.
    /// </summary>
    void CreatOrShow3Dmodle(uint heroID)
    {
        HideModle();

        if (!DCHeroGroup.ContainsKey(heroID))
        {
            GameObject HeroMode = Instantiate(Resources.Load(ModelPathGroup[heroID])) as GameObject;
            HeroMode.transform.parent = modelParent;
            HeroMode.transform.localPosition = Vector3.zero;
            HeroMode.transform.localScale = Vector3.one;
            HeroMode.transform.localRotation = default(Quaternion);

            DCHeroGroup.Add(heroID, HeroMode);
        }else
        {
            DCHeroGroup[heroID].SetActive(true);
        }
    }

    void SaveModleById()
    {
        
    }

    void HideModle()
    {
        foreach (var VARIABLE in DCHeroGroup)
        {
            VARIABLE.Value.SetActive(false);
        }
    }

    /// <summary>
    /// Builds four Hero entries with ids 1001 to 1004 and leaves every other field at its default.
    /// </summary>
    List<Hero> TestHeroData()
    {
        List<Hero> list = new List<Hero>();
        Hero aa = new Hero();
        aa.HeroID = 1001;
        Hero bb = new Hero();
        bb.HeroID = 1002;
        Hero cc = new Hero();
        cc.HeroID = 1003;
        Hero dd = new Hero();
        dd.HeroID = 1004;
        list.Add(aa);
        list.Add(bb);
        list.Add(cc);
        list.Add(dd);

        return list;
    }

    //HeroHeadIcon被点击后广播事件
    void HeroHeadIconOnClickFunc(uint heroID)
    {
        Debug.Log("=====================heroID="+ heroID);
        
    }


    #endregion

}
