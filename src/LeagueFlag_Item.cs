/*
 * Draws a league flag from three parts: a logo sprite, four UITexture quadrants under Flag1, and
 * particle effects under Effect. Init or InitFields finds these children, works out a scale offset
 * from its own and its parent's scale, and registers the effects by table id. InitFields also
 * draws the flag data at once. Update_Flag_All redraws every part from new LeagueFlagInfo, and
 * Update_flag_item redraws one part. Each frame, Update hides the effect root while the summed y
 * position of three ancestors is above 20.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeagueFlag_Item : MonoBehaviour {

    GameObject m_Flag1;
    UISprite m_spr_Logo;

    /// <summary>
    /// These four quadrants are filled in index order 0–3 from children flag1–flag4 of Flag1. The
    /// mask and color steps both address them by these indexes.
    /// </summary>
    UITexture[] m_TEX_Flag = new UITexture[4];

    LeagueFlagInfo m_info = new LeagueFlagInfo();
    /// <summary>
    /// Effects are keyed by table id, starting at 401 and rising by one per effect. pre_Effect_id
    /// must be one of these keys.
    /// </summary>
    Dictionary<int, GameObject> List_Effect = new Dictionary<int, GameObject>();

    float m_Scale_Off_Set = 1f;
    private Transform _effect;
    private int index;

    void Awake()
    {
        index = transform.parent.GetSiblingIndex();
        _effect = transform.FindChild("Effect");
    }

    /// <summary>
    /// 这个初始化要在出现之后再调用,调用前先绑定一下数据
    /// </summary>
    public void Init(int _renderQueue = 3300 )
    {
        Get_Flag_Scale();
        m_spr_Logo = transform.FindChild("logo").GetComponent<UISprite>();
        m_Flag1 = transform.FindChild("Flag1").gameObject;

        for (int i = 0; i < 4; i++)
        {
            m_TEX_Flag[i] = m_Flag1.transform.FindChild(string.Format("flag{0}", i + 1)).GetComponent<UITexture>();
        }
        Set_Fx_RenQ_And_Scale(_renderQueue);
    }

    /// <summary>
    /// Does the same setup as Init, then stores the data and draws it. It should run once per
    /// instance, because registering the same effect ids again makes Dictionary.Add throw.
    /// </summary>
    public void InitFields(LeagueFlagInfo _info, int _renderQueue = 3300)
    {
        Get_Flag_Scale();

        m_info = _info;

        m_spr_Logo = transform.FindChild("logo").GetComponent<UISprite>();
        m_Flag1 = transform.FindChild("Flag1").gameObject;

        for (int i = 0; i < 4; i++)
        {
            m_TEX_Flag[i] = m_Flag1.transform.FindChild(string.Format("flag{0}", i + 1)).GetComponent<UITexture>();
        }
        Set_Fx_RenQ_And_Scale(_renderQueue);

        Update_Flag();
    }

    /// <summary>
    /// 设置粒子RenderQueue
    /// </summary>
    public void Set_Fax_RendQ(int _renderQueue)
    {
        // Each effect is switched on while its queue is set, then switched off again. The chosen
        // effect is then re-enabled, which needs Update_Flag_FX to have run first: key 0 is never
        // stored, so the lookup would throw.
        foreach (var item in List_Effect.Values)
        {
            item.SetActive(true);
            UnityEngineExtends.SetMaterialRenderQueue(item.transform,_renderQueue);
            item.SetActive(false);
        }
        List_Effect[pre_Effect_id].SetActive(true);
    }

    /// <summary>
    /// 设置粒子RenderQueue
    /// </summary>
    public void Set_Fax_SortOrder(int _order)
    {
        foreach (var item in List_Effect.Values)
        {
            item.SetActive(true);
            UnityEngineExtends.SetMaterialRenderQueue_Sort(item.transform, _order);
            item.SetActive(false);
        }
        List_Effect[pre_Effect_id].SetActive(true);
    }


    /// <summary>
    /// 初始化粒子及其缩放
    /// </summary>
    void Set_Fx_RenQ_And_Scale(int _renderQueue)
    {
        int temp_fx_ui_id = 401;
        // The effect count comes from the num column of table row 401. int.Parse throws if that
        // value is not an integer.
        int temp_fx_count = int.Parse(FGetTableValue.Get_Union_Flag_string(temp_fx_ui_id, "num"));
        for (int i = 0; i < temp_fx_count; i++)
        {
            // A count of 3 maps ids 401, 402 and 403 to FX_UIFlag001, 002 and 003. Each effect's
            // ParticleScaler gets the scale offset plus 0.2, so an offset of 0.8 gives 1.0.
            List_Effect.Add(temp_fx_ui_id, transform.FindChild(string.Format("Effect/FX_UIFlag00{0}", i + 1)).gameObject);
            List_Effect[temp_fx_ui_id].AddComponent<ParticleScaler>().Init(m_Scale_Off_Set + 0.2f,_renderQueue);
            temp_fx_ui_id += 1;
        }
    }

    /// <summary>
    /// 取得旗帜缩放值
    /// </summary>
    void Get_Flag_Scale()
    {
        // Only the x axis is read. An own scale of 1.0 under a parent at 0.5 gives 0.5, and 1.2
        // under a parent at 1.0 gives 1.2. An own scale of 0.7 gives 0.7 whatever the parent.
        if (transform.localScale.x >= 1.0f)
        {
            if (transform.parent != null)
            {
                if (transform.parent.localScale.x < 1.0f)
                {
                    m_Scale_Off_Set = transform.parent.localScale.x;
                }
                else
                {
                    m_Scale_Off_Set = transform.localScale.x;
                }
            }
            else
            {
                m_Scale_Off_Set = transform.localScale.x;
            }
        }
        else
        {
            m_Scale_Off_Set = transform.localScale.x;
        }
    }

    #region 私有方法
    /// <summary>
    /// 更新旗形
    /// </summary>
    void Update_Flag()
    {
        Update_Logo_Shape();
        Update_Logo_Color();

        Update_Flag_Shape();
        Update_Flag_color();

        Update_Flag_FX();
    }

    public void Update_Flag_All(LeagueFlagInfo _info)
    {
        m_info = _info;
        Update_Flag();
    }

    public void Update_flag_item(LeagueFlagInfo _info, int _type)
    {
        m_info = _info;
        // Types 1 to 5 redraw the logo shape, logo color, flag shape, flag color and effect, in
        // that order. Any other value only stores the data.
        switch (_type)
        {
            case 1:
                Update_Logo_Shape();
                break;
            case 2:
                Update_Logo_Color();
                break;
            case 3:
                Update_Flag_Shape();
                break;
            case 4:
                Update_Flag_color();
                break;
            case 5:
                Update_Flag_FX();
                break;
        }
    }

    void Update_Logo_Shape()
    {
        // Slot 4 of flag_value_id picks the table row whose res column names the logo sprite.
        m_spr_Logo.spriteName = FGetTableValue.Get_Union_Flag_string(m_info.flag_value_id[4], "res");
    }

    void Update_Logo_Color()
    {
        // Channels are stored as 0–255 and scaled to Unity's 0–1 range; alpha stays at 1.
        m_spr_Logo.color = new Color(m_info.Logo_color[0] / 255f, m_info.Logo_color[1] / 255f, m_info.Logo_color[2] / 255f);
    }

    void Update_Flag_Shape()
    {

        // Slot 0 picks the shape. Its res string prefixes four mask textures, so res X gives keys
        // X_1 to X_4 for quadrants 0 to 3.
        string temp_flag_shap = FGetTableValue.Get_Union_Flag_string(m_info.flag_value_id[0], "res");

        for (int i = 0; i < 4; i++)
        {
            Material _flag_mat = null;
            if (i == 0)
            {
                // Quadrant 0 copies the shader from quadrant 1, and the others copy it from
                // quadrant 0. A new material is built on every call, and a missing mask is only
                // logged.
                _flag_mat = new Material(m_TEX_Flag[1].material.shader);
            }
            else
            {
                _flag_mat = new Material(m_TEX_Flag[0].material.shader);
            }
            string keyName = string.Format("{0}_{1}", temp_flag_shap,( i + 1)) ;
            if (ResourceMgr.Instance.Dic_TexTure.ContainsKey(keyName))
            {
                _flag_mat.SetTexture("_Mask", ResourceMgr.Instance.Dic_TexTure[keyName]);
            }
            else
            {
                Log.ETag("league","Dic_TexTure 中不包含:{0}",keyName);
            }

            m_TEX_Flag[i].material = _flag_mat;
        }
        //强制光线更新
        m_Flag1.SetActive(false);
        m_Flag1.SetActive(true);
    }

    void Update_Flag_color()
    {
        // Slot 1 picks the pattern. 202 alternates color1 and color2 across quadrants 0–3, 203
        // gives color1 to 0–1 and color2 to 2–3, and 204 gives color2 to 1–2. Other values leave
        // the colors unchanged.
        switch (m_info.flag_value_id[1])
        {
            //单色
            case 201:
                for (int i = 0; i < 4; i++)
                {
                    m_TEX_Flag[i].color = new Color(m_info.bg_color1[0] / 255f, m_info.bg_color1[1] / 255f, m_info.bg_color1[2] / 255f);
                }
                break;

            //双色横向
            case 202:
                m_TEX_Flag[0].color = new Color(m_info.bg_color1[0] / 255f, m_info.bg_color1[1] / 255f, m_info.bg_color1[2] / 255f);
                m_TEX_Flag[1].color = new Color(m_info.bg_color2[0] / 255f, m_info.bg_color2[1] / 255f, m_info.bg_color2[2] / 255f);
                m_TEX_Flag[2].color = new Color(m_info.bg_color1[0] / 255f, m_info.bg_color1[1] / 255f, m_info.bg_color1[2] / 255f);
                m_TEX_Flag[3].color = new Color(m_info.bg_color2[0] / 255f, m_info.bg_color2[1] / 255f, m_info.bg_color2[2] / 255f);
                break;

            //双色竖向
            case 203:
                m_TEX_Flag[0].color = new Color(m_info.bg_color1[0] / 255f, m_info.bg_color1[1] / 255f, m_info.bg_color1[2] / 255f);
                m_TEX_Flag[1].color = new Color(m_info.bg_color1[0] / 255f, m_info.bg_color1[1] / 255f, m_info.bg_color1[2] / 255f);
                m_TEX_Flag[2].color = new Color(m_info.bg_color2[0] / 255f, m_info.bg_color2[1] / 255f, m_info.bg_color2[2] / 255f);
                m_TEX_Flag[3].color = new Color(m_info.bg_color2[0] / 255f, m_info.bg_color2[1] / 255f, m_info.bg_color2[2] / 255f);
                break;

            //双色对角
            case 204:
                m_TEX_Flag[0].color = new Color(m_info.bg_color1[0] / 255f, m_info.bg_color1[1] / 255f, m_info.bg_color1[2] / 255f);
                m_TEX_Flag[1].color = new Color(m_info.bg_color2[0] / 255f, m_info.bg_color2[1] / 255f, m_info.bg_color2[2] / 255f);
                m_TEX_Flag[2].color = new Color(m_info.bg_color2[0] / 255f, m_info.bg_color2[1] / 255f, m_info.bg_color2[2] / 255f);
                m_TEX_Flag[3].color = new Color(m_info.bg_color1[0] / 255f, m_info.bg_color1[1] / 255f, m_info.bg_color1[2] / 255f);
                break;
        }
    }

    int pre_Effect_id = 0;
    void Update_Flag_FX()
    {
        if (pre_Effect_id != 0)
        {
            List_Effect[pre_Effect_id].SetActive(false);
        }
        // Slot 6 must be a registered id from 401 upward, or the lookup throws
        // KeyNotFoundException.
        pre_Effect_id = m_info.flag_value_id[6];
        List_Effect[pre_Effect_id].SetActive(true);
    }

    #endregion

    private bool show = true;
    void Update()
    {
        // The flag needs three ancestors. Above 20 the effect root is hidden; at 20 or below it is
        // shown again. The show flag keeps each switch and its log message to one per change.
        var offset = transform.parent.localPosition.y + transform.parent.parent.localPosition.y + transform.parent.parent.parent.localPosition.y;
        if (offset > 20)
        {
            if (show)
            {
                Debug.LogError("index:" + index +",offset:" + offset);
                if (_effect)
                {
                    _effect.gameObject.SetActive(false);
                    show = false;
                }
            }
        }
        else 
        {
            if (!show && _effect)
            {
                _effect.gameObject.SetActive(true);
                show = true;
            }
        }
    }
}
