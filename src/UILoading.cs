// Loading screen: shows the start stages (EID_ChangeLoadingState), enters the city once the player data is in, and clears itself when the city is loaded.
using UnityEngine;

public class UILoading : UIBase
{
    private readonly string UIAssetName = "LoadingUI";
    private UIProgressBar progressBar;
    private lodingState reached = lodingState.UILoadDone;
    private bool dataLoaded = false;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        // Stages can arrive before the prefab is loaded, so the listener is added here.
        EventMgr.Instance.AddEventListener<lodingState>(ECoreEventType.EID_ChangeLoadingState, OnChangeLoadingState);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        progressBar = getElement<UIProgressBar>("Progress");
        ShowProgress();
    }

    private void ShowProgress()
    {
        if (progressBar != null)
        {
            progressBar.value = (float)reached / (float)lodingState.KingdomLoadDone;
        }
    }

    private void OnChangeLoadingState(CoreEvent<lodingState> e)
    {
        if (e.Data > reached)
        {
            reached = e.Data;
        }
        ShowProgress();
        switch (e.Data)
        {
            case lodingState.DataLoadDone:
                // 玩家数据到齐: 进入游戏, 打开主界面, 加载内城
                if (dataLoaded)
                {
                    break;
                }
                dataLoaded = true;
                Log.DTag("login", "player data loaded, entering the main city");
                GameMgr.Instance.m_isEnterGame = true;
                UIMgr.Instance.Open(EUIPage.UI_SceneTag);
                UIMgr.Instance.Open(EUIPage.UI_MainMenu);
                CitySceneMgr.Instance.Goto_City();
                break;
            case lodingState.CityLoadDone:
                // 内城加载完成: 关闭登录界面和本界面
                if (dataLoaded)
                {
                    Log.DTag("login", "main city loaded");
                    UIMgr.Instance.ClearUIPanel();
                }
                break;
        }
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventMgr.Instance.RemoveEventListener<lodingState>(ECoreEventType.EID_ChangeLoadingState, OnChangeLoadingState);
    }
}
