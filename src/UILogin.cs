using UnityEngine;

/// <summary>
/// Login screen on MainUICamera/UIRoot/OpeningView. The login button shows once the config tables
/// are loaded; pressing it connects to the login server (GameMgr.StartGame). With the debug
/// setting showLogin on, an input under the button edits the login server address first.
/// </summary>
public class UILogin : MonoBehaviour
{
    private GameObject btnLogin;
    private UIInput inputIP;

    void Awake()
    {
        // The language and the empty table store must exist before config.ab is read.
        ConfigMgr.Instance.InitConfig();
        EventSysteam.configLoadingOK += OnConfigLoaded;
        EventMgr.Instance.AddEventListener<string>(ECoreEventType.LoginFailed, OnLoginFailed);

        btnLogin = transform.Find("Btn_Login").gameObject;
        UIEventListener.Get(btnLogin).onClick = OnClickLogin;
        btnLogin.SetActive(false);

        inputIP = transform.Find("Input_IP").GetComponent<UIInput>();
        inputIP.value = GameMgr.Instance.m_prefsCfg.LoginServerIp;
        inputIP.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        EventSysteam.configLoadingOK -= OnConfigLoaded;
        EventMgr.Instance.RemoveEventListener<string>(ECoreEventType.LoginFailed, OnLoginFailed);
    }

    private void OnConfigLoaded()
    {
        btnLogin.SetActive(true);
        inputIP.gameObject.SetActive(GameMgr.Instance.m_prefsCfg.showLogin != 0);
    }

    private void OnClickLogin(GameObject go)
    {
        // Hidden while connecting so one press starts one login; a failed login shows it again.
        // The loading screen follows the login to the main city.
        btnLogin.SetActive(false);
        if (GameMgr.Instance.m_prefsCfg.showLogin != 0)
        {
            GameMgr.Instance.m_prefsCfg.LoginServerIp = inputIP.value;
        }
        UIMgr.Instance.Open(EUIPage.UI_Loading);
        GameMgr.Instance.StartGame();
    }

    private void OnLoginFailed(CoreEvent<string> e)
    {
        UIMgr.Instance.Close(EUIPage.UI_Loading);
        btnLogin.SetActive(true);
    }
}
