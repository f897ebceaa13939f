/*
 * Holds the record for one page. Prefab name, container and layer are fixed at construction. Page
 * ID, logic component, open ID, loaded object and the init and close flags are filled in later.
 * UIBase reads Container and UIName in Init, writes UIGo and IsInit, and compares ID across open
 * pages in IsMax.
 */
using UnityEngine;

/// <summary>
/// ////界面数据
/// </summary>
public class UIData
{
    /// <summary>
    /// /////界面ID
    /// </summary>
    private EUIPage m_page;
    /// <summary>
    /// 界面逻辑
    /// </summary>
    private UIBase m_ui;
    /// <summary>
    /// 打开id
    /// </summary>
    private int m_id;
    /// <summary>
    /// 是否已经初始化
    /// </summary>
    private bool m_init;

    private bool m_delayClose;

    bool m_close;
    /// <summary>
    /// 界面
    /// </summary>
    private GameObject m_UIGo;
    /// <summary>
    /// 界面名
    /// </summary>
    private string m_uiname;
    private EUILayer m_layer;
    private EUIContainer m_contaier;

    private Component m_component;

    /// <summary>
    /// Container defaults to UI_Root and layer to UI_Bottom. No page object is set yet and all
    /// flags start false.
    /// </summary>
    public UIData(string name, EUIContainer container = EUIContainer.UI_Root, EUILayer layer = EUILayer.UI_Bottom)
    {
        m_UIGo = null;
        m_uiname = name;
        m_contaier = container;
        m_layer = layer;
        m_init = false;
        m_close = false;
		m_delayClose = false;
    }

    #region uidata公开属性
    public EUIPage PageID
    {
        get
        {
            return m_page;
        }
        set
        {
            m_page = value;
        }
    }
    public UIBase UI
    {
        get
        {
            return m_ui;
        }
        set
        {
            m_ui = value;
        }
    }
    /// <summary>
    /// UIBase.IsMax treats any open page with a larger ID as above this one.
    /// </summary>
    public int ID
    {
        get
        {
            return m_id;
        }
        set
        {
            m_id = value;
        }
    }
    public bool IsInit
    {
        get
        {
            return m_init;
        }
        set
        {
            m_init = value;
        }
    }
    public bool IsDelayClose
    {
        get
        {
            return m_delayClose;
        }
        set
        {
            m_delayClose = value;
        }
    }

    public bool IsClose 
    { 
        get
        {
            return m_close;
        }
        set
        {
			m_close = value;
        }
    }

    /// <summary>
    /// Written by UIBase.Init after the loaded object is parented; UIBase logs an error if it stays
    /// null.
    /// </summary>
    public GameObject UIGo
    {
        get
        {
            return m_UIGo;
        }
        set
        {
            m_UIGo = value;
        }
    }
    public string UIName
    {
        get
        {
            return m_uiname;
        }
    }
    public EUILayer Layer
    {
        get
        {
            return m_layer;
        }
    }

    public EUIContainer Container
    {
        get
        {
            return m_contaier;
        }
    }

    /// <summary>
    /// Read-only: no member of this class assigns m_component.
    /// </summary>
    public Component mComponent
    {
        get
        {
            return m_component;
        }
    }

    #endregion
}
