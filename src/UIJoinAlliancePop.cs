/*
 * Popup that shows five text lines and one button, building the lines from a single template item
 * in the grid. The button and the return action both go through CloseWindow, which also closes the
 * chat page or dispatches a core event depending on DataMgr.Instance.AllianceEntry. A mask click
 * instead resets that entry to Alliance and simply closes. afterFillContent sets the render order
 * of two effect objects.
 */
using UnityEngine;

public class UIJoinAlliancePop : UIBase
{

    /// <summary>
    /// Number of lines built in fillContent; with 5, the text keys run from union_186 to union_190.
    /// </summary>
    private const int cnt = 5;
    private Transform _effectA;
    private Transform _effectB;

    private UILabel _title;
    private UILabel _tip1;
    private UILabel _tip2;

#region PrefabPath

    private readonly string UIAssetName = "Join_AlliancePOP";

#endregion

#region Transform
    private Transform _item;
#endregion

    public UIJoinAlliancePop()
        : base()
    {
    }

    protected override void addEventListener()
    {

    }

    public override void ClickReturnBack()
    {
        if (!IsMax())
            return;
        CloseWindow(null);
    }

    protected override void fillContent()
    {
        UIEventListener.Get(getChild("Panel/btnJoin").gameObject).onClick = CloseWindow;
        getElement<UILabel>("Panel/btnJoin/text").text = I18N.T("alliance_2");
        _effectA = getChild("Panel/UIFX/top");
        _effectB = getChild("UIFX/bottom");
        _item = getChild("Panel/grid/Item_1");
        _title = getElement<UILabel>("Panel/Top_title");
        _tip1 = getElement<UILabel>("Panel/Top_info/Lbl");
        _title.text = I18N.T("union_184");
        _tip1.text = I18N.T("union_185");
        // item grid
        Transform grid = getChild("Panel/grid");
        for (int i = 0; i < cnt; i++)
        {
            
            // The first pass reuses the template itself and later passes clone it, so the grid
            // ends with cnt items and no spare template.
            GameObject go =_item.gameObject;
            if (i > 0)
            {
                go = GameObject.Instantiate(_item.gameObject) as GameObject;
            }

            getElement<UILabel>(go.transform, "Lbl").text = I18N.T(string.Format("union_{0}", i + 186));
            UIUsefulTool.SetGridChild(go, grid);
        }

        // maskClick
        UIEventListener.Get(getChild("bg_mask").gameObject).onClick = (GameObject go) =>
        {
            DataMgr.Instance.AllianceEntry = JoinAlliancePopEntry.Alliance;
            Close();
        };
        
        // Lays out all items at once, after every child has been added.
        grid.GetComponent<UIGrid>().Reposition();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {

    }

    protected override void afterFillContent()
    {
        Set_Render();
    }

    public override void Dispose()
    {
        // Cancels any pending Invoke calls on this component before the base disposal.
        CancelInvoke();
        base.Dispose();
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    void CloseWindow(GameObject go)
    {
        Close();

        // 如果是从联盟按钮和聊天系统跳入,关闭窗口
        if (DataMgr.Instance.AllianceEntry != JoinAlliancePopEntry.Alliance)
        {
            if (DataMgr.Instance.AllianceEntry == JoinAlliancePopEntry.ChatSystem)
                UIMgr.Instance.Close(EUIPage.UI_ChatSystem);

            EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.MIND_OP_UNION, 2));
        }
		
		
    }

    // 设置texture的render渲染顺序,保证bg在特效上的遮挡
    void Set_Render()
    {
        // Queue sort values of 2 for the top effect and 1 for the bottom one set their relative
        // draw order.
        _effectA.SetMaterialRenderQueue_Sort(2);
        _effectB.SetMaterialRenderQueue_Sort(1);
    }
}
