using UnityEngine;
using DG.Tweening;
/// <summary>
/// 账户绑定
/// </summary>
public class UIAccountBind : UIBase
{
    readonly string UIAssetName = "Account_BindUI";

    private UILabel facebookStatus;//Facebook绑定状态
    private UILabel gameCenterStatus;//GameCenter绑定状态
    private UILabel bindFacebookText;//绑定的fb文本
    private UILabel bindGameCenterText;//绑定的gc的文本
    private UISprite sprGameCenter;//绑定gc的图片
    private UILabel status;//账户状态
    private UILabel switchAccount;//切换账户
    private UILabel resetText;//账户重置
    private UILabel uiTip;//提示
    private UILabel title;//上方标题 "账户"
    private UILabel nick;//等级 + 昵称
    private UILabel power;//战力 + 战力值
    private UISprite face;//头像

    private UIButton btnBindFB;//绑定fb按钮
    private UIButton btnBindGC;//绑定gc按钮
    private UIButton btnSwitch;//切换账户按钮
    private UIButton btnReset;//账户重置按钮

    //更新详细信息
    private void UpdateUI()
    {
        bool isFbBinded = false;//fb账号是否绑定
        bool isGcBinded = false;//gc账号是否绑定

        #region 绑定更改
        if (isFbBinded)
        {
            setButtonEnable(btnBindFB);
            bindFacebookText.text = I18N.T("pleyer_accounts_3");
            facebookStatus.text = string.Format("Facebook:{0}", I18N.T("pleyer_accounts_2"));
        }
        else
        {
            setButtonEnable(btnBindFB);
            bindFacebookText.text = I18N.T("pleyer_accounts_3");
            facebookStatus.text = string.Format("Facebook:{0}", I18N.T("pleyer_accounts_2"));
        }

        if (isGcBinded)
        {
            setButtonEnable(btnBindGC);
            
            var gameText = "pleyer_accounts_4";
            #if UNITY_IPHONE || UNITY_EDITOR
            gameText = "pleyer_accounts_15";
            #endif
            bindGameCenterText.text = I18N.T(gameText);
            gameCenterStatus.text = string.Format("GooglePlay:{0}", I18N.T("pleyer_accounts_2"));
        }
        else
        {
            setButtonEnable(btnBindGC);
            var gameText = "pleyer_accounts_4";
            #if UNITY_IPHONE || UNITY_EDITOR
            gameText = "pleyer_accounts_15";
            #endif
            bindGameCenterText.text = I18N.T(gameText);
            gameCenterStatus.text = string.Format("GooglePlay:{0}", I18N.T("pleyer_accounts_2"));
        }
        #endregion


        status.text = string.Format("[{0}]{1}:{2}[-]", (!isFbBinded && !isGcBinded) ? "FF2200" : "00F600",
                                I18N.T("pleyer_accounts_5"),
                                (!isFbBinded && !isGcBinded) ? I18N.T("pleyer_accounts_7") : I18N.T("pleyer_accounts_6"));
    }

    //添加监听
    protected override void fillContent()
    {
        facebookStatus = getElement<UILabel>("Mid/Btn_Facebook/Label_F");
        gameCenterStatus = getElement<UILabel>("Mid/Btn_GameCenter/Label_G");
        sprGameCenter = getElement<UISprite>("Mid/Btn_GameCenter/ICON");
        sprGameCenter.spriteName = "Google";
        bindFacebookText = getElement<UILabel>("Mid/Btn_Facebook/Lbl_FB");
        bindGameCenterText = getElement<UILabel>("Mid/Btn_GameCenter/Lbl_GC");

        status = getElement<UILabel>("Bottom_Btn/Label_state");
        switchAccount = getElement<UILabel>("Bottom_Btn/Btn_switch/Lbl_ADM");
        resetText = getElement<UILabel>("Bottom_Btn/Btn_new/Lbl_NEW");
        uiTip = getElement<UILabel>("Bottom_Btn/Label_tips");

        btnBindFB = getElement<UIButton>("Mid/Btn_Facebook");
        btnBindGC = getElement<UIButton>("Mid/Btn_GameCenter");
        btnSwitch = getElement<UIButton>("Bottom_Btn/Btn_switch");
        btnReset = getElement<UIButton>("Bottom_Btn/Btn_new");

        title = getElement<UILabel>("Top_title/Bg/lbl_Title");
        nick = getElement<UILabel>("Upper_Bg/Label_name");
        power = getElement<UILabel>("Upper_Bg/Label_Strength");
        face = getElement<UISprite>("Upper_Bg/Icon");

        UpdateUI();

        setButtonClickEvent(btnBindFB, this, "BindFacebook");
        setButtonClickEvent(btnBindGC, this, "BindGameCenter");
        setButtonClickEvent(btnSwitch, this, "AccountSwitch");
        setButtonClickEvent(btnReset, this, "AccountReset");

        setButtonClickEvent(getChild("Top_title/Btn_Return"), CloseWindow);

    }

    #region 按钮回调操作

    //关闭窗口
    private void CloseWindow(GameObject go)
    {
        Close();
    }


    //绑定facebook账户
    private void BindFacebook(GameObject go)
    {
        Log.D("绑定Facebook");
    }

    //绑定gameCenter账户
    private void BindGameCenter(GameObject go)
    {
    }
    //切换账户
    private void AccountSwitch(GameObject go)
    {
    }

    //账户重置
    private void AccountReset(GameObject go)
    {

        Log.W("AccountReset 账号重置");
        var str = "pleyer_accounts_14";
        UIMgr.Instance.PopupDialog(Reset, I18N.T("pleyer_accounts_9"), I18N.T("pleyer_accounts_12"), I18N.T("pleyer_accounts_9"), I18N.T(str));

    }

    #endregion



    public override void ClickReturnBack()
    {
        if (!IsMax())
            return;

        CloseWindow(null);
    }

    private void Reset(int ret)
    {
        if (ret == 1)
        {
            //确认
            setButtonDisable(btnReset);
            Log.W("devuser UIAccountBind 向服务器发送切换剧情引导状态的消息");
            NetMgr.Instance.Recreate_Role_Request();
        }
        else
        {
            //取消
            Log.W("不重置");
            return;
        }
    }

    /// <summary>
    /// 文字显示
    /// </summary>
    protected override void handleLanguage()
    {
        switchAccount.text = I18N.T("pleyer_accounts_8");
        resetText.text = I18N.T("pleyer_accounts_9");
        uiTip.text = I18N.T("pleyer_accounts_10");
        power.text = string.Format("{0}:{1}", I18N.T("resources_12"), DataMgr.Instance.UserData.Power.ToString("N0"));
        title.text = I18N.T("pleyer_accounts_11");
        nick.text = string.Format("({0}){1}", DataMgr.Instance.UserData.LeagueTag, DataMgr.Instance.UserData.UserName);
    }

    public override void Open(UIData uidata, object data = null)
    {
        //打开加载界面
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
}
