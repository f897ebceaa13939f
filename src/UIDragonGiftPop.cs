/*
 * Pop-up that shows what a dragon chest gave, in one of two modes chosen by the data passed to
 * Open. A MagicBoxinfo builds a card view: each card reward becomes a clone of a template card, a
 * star reward reuses an existing child, every entry gets a tween target on a three-per-row grid,
 * and MagicBoxTween plays the reveal. Background taps then move _stage from skipping the
 * animation, to fading out, to closing. A DragPopData shows one item and closes itself after 1.9
 * seconds. fillContent picks the mode, and afterFillContent builds the view through Init_Data and
 * InitFields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using proto.new_message;
using UnityEngine;
using FGetTable = UnityEngine.FGetTableValue;

public class UIDragonGiftPop : UIBase
{
    private readonly string UIAssetName = "DragonGiftPop";
    /// <summary>
    /// Set only when the opening data is a MagicBoxinfo; with m_dragData, exactly one is non-null
    /// for known data types, and with neither, InitFields builds nothing.
    /// </summary>
    private MagicBoxinfo m_Boxinfo;
    /// <summary>
    /// 数据模型
    /// </summary>
    private DragPopData m_dragData;
    /// <summary>
    /// 展示内容的父节点
    /// </summary>
    private Transform m_show_card;
    /// <summary>
    /// 用来作为克隆模板的魔法卡
    /// </summary>
    private GameObject m_Card_item;
    /// <summary>
    /// Holds the card clones and, last, the star object; the list index is the grid slot used by
    /// GetTargetPos.
    /// </summary>
    private List<GameObject> m_card_list = new List<GameObject>();
    private UILabel m_lbl_Count_name;
    private UILabel m_lbl_Count_count;
    private UIButton m_btn_Close;

    private MagicBoxTween _boxTween; // 执行动画
    private GameObject _magicBox; // 宝箱
    /// <summary>
    /// 1 while the reveal animation runs, 2 once it finished or was skipped, 3 after the fade-out
    /// has started.
    /// </summary>
    private int _stage = 1;
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        if (m_Data is MagicBoxinfo)
        {
            m_Boxinfo = m_Data as MagicBoxinfo;
        }
        else if (m_Data is DragPopData)
        {
            m_dragData = m_Data as DragPopData;
        }
    }

    /// <summary>
    /// Only the card mode reacts to back; the single-item mode closes on its own timer.
    /// </summary>
    public override void ClickReturnBack()
    {
        if (!IsMax())
        {
            return;
        }
        if (m_Data is MagicBoxinfo)
        {
            this.OnClosePanel(null);
        }
    }

    protected override void afterFillContent()
    {
        Init_Data();
    }

    public override void Dispose()
    {
        m_Boxinfo = null;
        m_show_card = null;
        m_lbl_Count_name = null;
        m_lbl_Count_count = null;
        m_card_list = null;
        base.Dispose();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void Init_Data()
    {
        InitFields();
    }
    /// <summary>
    /// 初始化成员变量
    /// </summary>
    private void InitFields()
    {
        if (m_Boxinfo != null)
        {
            // ===== 点击背景 =====
            var BgObj = getChild("Bg");
            UIEventListener.Get(BgObj.gameObject).onClick = ClickBg;
            m_btn_Close = getChild("show_card/button").GetComponent<UIButton>();
            getElement<UILabel>(m_btn_Close.transform, "Label").text = I18N.T("magic_btn_4");
            m_show_card = getChild("show_card");
            m_show_card.gameObject.SetActive(true);
            m_Card_item = getChild("CardsItem").gameObject;
            UIButton tempButTn = m_Card_item.GetComponent<UIButton>();
            // Instantiate copies every component, so the template's UIButton is removed first to
            // keep the clones from acting as buttons.
            if (tempButTn) //克隆之前删除所有clone的这个对象的button组件
            {
                UnityEngine.Object.Destroy(tempButTn);
            }
            // These labels sit on the template, and InitCardInfo rewrites them before each clone,
            // so each copy carries its own card's name and count.
            m_lbl_Count_name = getElement<UILabel>(m_Card_item.transform, "Count/lbl_des");
            m_lbl_Count_count = getElement<UILabel>(m_Card_item.transform, "Count/lbl_Count");

            // The handler is bound by its name as a string, so renaming OnClosePanel requires
            // changing this string too.
            this.setButtonClickEvent(m_btn_Close, this, "OnClosePanel");
            InitCardInfo();
        }
        else if (m_dragData != null) // 龙神赠送有反色弹窗
        {
            getChild("show_card").gameObject.SetActive(false);

            var show = getChild("show_item");
            var icon = getElement<UISprite>(show, "HeroPic");
            var kuang = getElement<UISprite>(icon.transform, "kuang");
            var item_name = getElement<UILabel>(icon.transform, "lbl_Type");
            icon.spriteName = m_dragData.Icon;
            item_name.text = String.Format("{0} x{1}",m_dragData.Name,m_dragData.Cnt);
            kuang.spriteName = Utils.GetQ(m_dragData.Quality);
            icon.transform.localScale = Vector3.one;
            show.gameObject.SetActive(true);
            show.gameObject.AddComponent<ReWardShowItem>().Init(true);
            StartCoroutine(WaitClose());
        }
    }

    private IEnumerator WaitClose()
    {
        yield return new WaitForSeconds(1.9f);
        Close();
    }

    /// <summary>
    /// Example: the first tap during the reveal jumps to stage 2 and stops the tween, the second
    /// starts the fade and close, and a third before the close completes closes at once.
    /// </summary>
    private void ClickBg(GameObject go)
    {
        if (_stage == 1)
        {
            _stage = 2;
            _boxTween.StopAll();
        }
        else if (_stage == 2)
        {
            _stage = 3;
            OnClosePanel(null);
        }
        else if (_stage == 3)
        {
            _stage = 1;
            Close();
        }
    }

    private void InitCardInfo()
    {
        for (var i = 0; i < m_Boxinfo.magic_cards_id.Count; i++)
        {
            MagicCard magicCard = new MagicCard();
            magicCard.id = m_Boxinfo.magic_cards_id[i].Res_id;
            magicCard.level = 0;
            magicCard.card_State = 1;

            Log.W("InitCardInfo info.id={0}", magicCard.id);
            // The experience table row key is the card id times 1000; for example, id 12 reads row
            // 12000.
            magicCard.consumption = int.Parse(ConfigMgr.Instance.getValue(magicCard.id * 1000, "consumption", "magic_exp"));

            Log.W("InitCardInfo Res_id={0}", m_Boxinfo.magic_cards_id[i].Res_id);
            m_lbl_Count_name.text = string.Format("[{0}]", I18N.T(FGetTable.Get_magic_skill_Str(m_Boxinfo.magic_cards_id[i].Res_id, "key_name")));
            m_lbl_Count_count.text = "X" + m_Boxinfo.magic_cards_id[i].Res_count;

            var mag = (GameObject)GameObject.Instantiate(this.m_Card_item);
            mag.AddComponent<UICardsItem>().Init(magicCard);
            UIUsefulTool.SetGridChild_noPosition(mag, m_show_card);
            var z = mag.transform.localPosition;
            mag.transform.localPosition = new Vector3(0, z.y, 0);
            m_card_list.Add(mag);
        }
        // The star reward is an existing child of show_card, not a clone, and it is added last so
        // that it takes the final grid slot.
        if (m_Boxinfo.magic_stars_id != null)
        {
            var starobj = getChild("show_card/magic_Stars").gameObject;
            starobj.transform.FindChild("Count/lbl_des").GetComponent<UILabel>().text = string.Format("[{0}]", I18N.T("magic_name_32"), m_Boxinfo.magic_stars_id.Res_count);
            starobj.transform.FindChild("Count/lbl_Count").GetComponent<UILabel>().text = m_Boxinfo.magic_stars_id.Res_count.ToString();
            m_card_list.Add(starobj);
        }
        Set_Tween();
    }

    /// <summary>
    /// 动画执行完
    /// </summary>
    private void Finished()
    {
        _magicBox.SetActive(false);
        _stage = 2;
    }

    private void Set_Tween()
    {
        var values_str = ConfigMgr.Instance.getValue(m_card_list.Count, "position", "magic_cardposition_c");
        var values = new int[6];
        if (values_str.Contains("|"))
        {
            var temp = values_str.Split('|');
            for (int i = 0; i < temp.Length; i++)
            {
                values[i] = int.Parse(temp[i]);
            }
        }
        else
        {
            values[0] = int.Parse(values_str);
        }
        // Each entry tweens to its grid slot, with rotation starting from GetStartPos. The plane
        // effect gets render queue 4300, the same value given to the chest below.
        for (int i = 0; i < m_card_list.Count; i++)
        {
            m_card_list[i].transform.GetComponent<TweenPosition>().to = GetTargetPos(i, m_card_list.Count);
            m_card_list[i].transform.GetComponent<TweenRotation>().from = GetStartPos(i, m_card_list.Count);
            m_card_list[i].SetActive(true);
            m_card_list[i].transform.FindChild("UIFX_CardPlane").SetMaterialRenderQueue(4300);
        }

        // MagicBoxTween receives the finished list, and Finished hides the chest and moves to
        // stage 2 when the animation ends.
        _boxTween = new MagicBoxTween(m_card_list);
        _boxTween.OnFinished = Finished;

        _magicBox = getChild("MagicBox").gameObject;
        _magicBox.SetActive(true);
        _magicBox.transform.SetMaterialRenderQueue(4300);
    }

    /// <summary>
    /// 开始扔出的位置
    /// </summary>
    /// <param name="index"></param>
    /// <param name="total"></param>
    /// <returns></returns>
    private Vector3 GetStartPos(int index, int total)
    {
        return Vector3.zero;
    }
    /// <summary>
    /// Lays items out three per row, each row 363 lower, starting at y 200 for up to three items
    /// and 363 otherwise. Full rows use x -203/0/203, a lone leftover is centred and two leftovers
    /// use -101/101. For example, total 5, index 3 is row 1, so y = 0 and x = xList2[0] = -101,
    /// while index 4 gives x = 101.
    /// </summary>
    private Vector3 GetTargetPos(int index, int total)
    {
        float x;
        float y = (total <= 3) ? 200 : 363;

        // 第几行
        int i = index / 3;
        y -= 363 * i;

        var xList1 = new int[] { -203, 0, 203 };
        var xList2 = new int[] { -101, 101 };
        if (total % 3 == 0 || (total > 3 && index < 3))
        {
            x = xList1[index % 3];
        }
        else if (total == 1 || total == 4)
        {
            x = 0;
        }
        else
        {
            x = xList2[(index % 3) % 2];
        }

        return new Vector3(x, y, 0);
    }
    /// <summary>
    /// 关闭本UI界面事件
    /// </summary>
    private void OnClosePanel(GameObject g)
    {
        m_btn_Close.gameObject.SetActive(false);

        for (int i = 0; i < m_card_list.Count; i++ )
        {
            m_card_list[i].transform.FindChild("UIFX_disappear").gameObject.SetActive(true);
            m_card_list[i].transform.FindChild("UIFX_disappear").SetMaterialRenderQueue(4300);
            var TA = m_card_list[i].AddComponent<TweenAlpha>();
            TA.from = 1f;
            TA.to = 0;
            TA.duration = 0.6f;
            TA.delay = 2f;
        }
        var bg_ALPHA = getChild("Bg").gameObject.AddComponent<TweenAlpha>();
        bg_ALPHA.from = 1f;
        bg_ALPHA.to = 0;
        bg_ALPHA.duration = 0.6f;
        bg_ALPHA.delay = 2f;
        Invoke("Close_Page", 2.6f);
    }

    private void Close_Page()
    {
        Close();
    }
}

/// <summary>
/// Data for the single-item mode, built in OpenMagicBoxResp from the first reward entry; Quality is
/// the table's rare value passed to Utils.GetQ.
/// </summary>
public class DragPopData
{
    public UISprite Spr;
    public string Name;
    public string Icon;
    public string Quality;
    public int Cnt;
}
