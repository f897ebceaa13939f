/*
 * Shows what a magic box gave: one card per magic_cards_id entry plus an optional magic-star card,
 * all animated into place and later faded away. Open loads the UI asset. Once the page exists and
 * the data is a MagicBoxinfo, afterFillContent builds the card objects, sets each card's tween
 * target from its index, and hands the list to MagicBoxTween. _stage drives background clicks: in
 * stage 1 a click stops all tweens, the group's completion moves the page to stage 2, and in stage
 * 2 a click closes the page. OnClosePanel fades the cards and background before closing.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMagicBox : UIBase
{
    private const string UIAssetName = "MagicBoxUI";
    private MagicBoxinfo m_Boxinfo;
    private Transform m_show_card;
    private GameObject m_Card_item;
    private UILabel m_lbl_Count_name;
    private UILabel m_lbl_Count_count;
    private UIButton m_btn_Close;
    private List<GameObject> m_card_list = new List<GameObject>();
    /// <summary>
    /// 1 while the card tweens run, 2 once every card has reported.
    /// </summary>
    private int _stage = 1;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    public override void ClickReturnBack()
    {
        if (!IsMax())
            return;
        OnClosePanel(null);
    }
    
    protected override void fillContent()
    {
        // The cast uses as, so data of another type gives null, which afterFillContent checks.
        m_Boxinfo = m_Data as MagicBoxinfo;
    }

    protected override void afterFillContent()
    {
        // When either check fails, only a log line is written and no click listeners are attached.
        if (UIMgr.Instance.GetPage(EUIPage.UI_MagicBox) != null && m_Boxinfo != null)
        {
            Init_Data();
        }
        else
        {
            Log.ETag("magic", "魔法宝箱不存在");
        }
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

    private void Init_Data()
    {
        InitFields();
    }

    private void InitFields()
    {
        m_btn_Close = getChild("show_card/button").GetComponent<UIButton>();
        m_btn_Close.gameObject.SetActive(false);
        getElement<UILabel>(m_btn_Close.transform, "Label").text = I18N.T("magic_btn_4");
        m_show_card = getChild("show_card");
        m_Card_item = getChild("CardsItem").gameObject;
        m_lbl_Count_name = getElement<UILabel>(m_Card_item.transform, "Count/lbl_des");
        m_lbl_Count_count = getElement<UILabel>(m_Card_item.transform, "Count/lbl_Count");
        setButtonClickEvent(m_btn_Close, this, "OnClosePanel");
        var bg = getChild("Bg");
        UIEventListener.Get(bg.gameObject).onClick = ClickBg;
        InitCardInfo();
    }

    private void ClickBg(GameObject go)
    {
        Log.DTag("magic", "stage:{0}", _stage);
        if (_stage == 1)
        {
            // StopAll forces every card to report, which raises the group callback and runs
            // Finished below, so the next click closes the page.
            _boxTween.StopAll();
        }else if (_stage == 2)
        {
            Close();
        }
    }
    
    //初始化翻开前物品
    private void InitCardInfo()
    {
        // Each entry becomes a level-0 MagicCard read from config row id*1000, e.g. id 7 gives row
        // 7000. The template's labels are written before Instantiate so that each clone carries
        // its own name and count.
        for (int i = 0; i < m_Boxinfo.magic_cards_id.Count; i++)
        {
            MagicCard cardinfo = new MagicCard();
            cardinfo.id = m_Boxinfo.magic_cards_id[i].Res_id;
            cardinfo.level = 0;
            cardinfo.card_State = 1;
            cardinfo.consumption =
                int.Parse(ConfigMgr.Instance.getValue(cardinfo.id * 1000, "consumption", "magic_exp"));
            cardinfo.Arrtibute = float.Parse(ConfigMgr.Instance.getValue(cardinfo.id * 1000, "change", "magic_exp"));
            m_lbl_Count_name.text =
                string.Format("[{0}]",
                    I18N.T(FGetTableValue.Get_magic_skill_Str(m_Boxinfo.magic_cards_id[i].Res_id, "key_name")));
            // Gives NGUI colour markup, e.g. a count of 3 becomes "[00F600]X3[-]".
            m_lbl_Count_count.text = string.Format("[{0}]X{1}[-]", "00F600", m_Boxinfo.magic_cards_id[i].Res_count);
            var go = Object.Instantiate(m_Card_item) as GameObject;
            go.AddComponent<UICardsItem>().Init(cardinfo);
            go.SetGridChild_noPosition(m_show_card, 0f, false);
            m_card_list.Add(go);
        }
        //添加魔法之星
        if (m_Boxinfo.magic_stars_id == null)
        {
            Log.W("No magic_stars_id . the MagicBox ID is {0}", m_Boxinfo.box);
        }
        else
        {
            // The star reuses an object already under show_card instead of a clone, and is
            // appended last.
            var temp = getChild("show_card/magic_Stars").gameObject;
            temp.transform.FindChild("Count/lbl_des").GetComponent<UILabel>().text =
                string.Format("[{0}]", I18N.T("magic_name_32"), m_Boxinfo.magic_stars_id.Res_count);
            temp.transform.FindChild("Count/lbl_Count").GetComponent<UILabel>().text =
                string.Format("[{0}]X{1}[-]", "00F600", m_Boxinfo.magic_stars_id.Res_count);
            m_card_list.Add(temp);
        }
        Set_Tween();
    }

    private Vector3 GetStartPos(int index, int total)
    {
        // Returns the same vector for every index and total.
        return new Vector3(-26, 21, -3.5f);
    }

    /// <summary>
    /// Lays cards out in rows of three, 363 units apart. The first row is at y 200 when there are
    /// at most three cards, else at 363, and cards after the first three sit at z -500. Full rows
    /// use x -203/0/203. A short row is centred for totals 1 and 4, or else placed at ±101.
    /// Example: total 5, index 4 gives y 0, z -500, x dd[1] = 101.
    /// </summary>
    private Vector3 GetTargetPos(int index, int total)
    {
        float x;
        float y = total <= 3 ? 200 : 363;
        float z = index <= 2 ? 0 : -500;
        int rate = index / 3;
        y -= 363 * rate;
        int[] dx = {-203, 0, 203};
        int[] dd = {-101, 101};
        if (total % 3 == 0 || (total > 3 && index < 3))
        {
            x = dx[index % 3];
        }
        else
        {
            if (total == 1 || total == 4)
                x = 0;
            else
                x = dd[(index % 3) % 2];
        }
        return new Vector3(x, y, z);
    }

    //魔法宝箱按钮位置随着magic_cards_id的个数变化
    private Vector3 GetButtonPos(int total)
    {
        return total <= 3 ? new Vector3(0, -80, 0) : new Vector3(0, -270, 0);
    }

    private void Set_Tween()
    {
        // The config row is keyed by card count. Its value is either one integer or '|'-separated
        // integers, parsed into rotation from slot 0.
        string pos = ConfigMgr.Instance.getValue(m_card_list.Count, "position", "magic_cardposition_c");
        int[] rotation = new int[6];
        if (pos.Contains("|"))
        {
            string[] aa = pos.Split('|');
            for (int i = 0; i < aa.Length; i++)
            {
                rotation[i] = int.Parse(aa[i]);
            }
        }
        else
        {
            rotation[0] = int.Parse(pos);
        }
        for (int i = 0; i < m_card_list.Count; i++)
        {
            // This must run before MagicBoxTween is built, since MagicCardTween destroys each
            // TweenRotation. Every object in the list, the star included, needs TweenPosition and
            // TweenScale.
            m_card_list[i].transform.GetComponent<TweenPosition>().to = GetTargetPos(i, m_card_list.Count);
            m_card_list[i].transform.GetComponent<TweenRotation>().from = GetStartPos(i, m_card_list.Count);
            m_card_list[i].SetActive(true);
            m_card_list[i].transform.FindChild("UIFX_CardPlane").SetMaterialRenderQueue(4300);
        }
        _boxTween = new MagicBoxTween(m_card_list);
        // Called when every card reports, whether the tweens ended or StopAll forced them.
        _boxTween.OnFinished = Finished;

        _magicBox = getChild("MagicBox").gameObject;
        _magicBox.SetActive(true);
    }

    private GameObject _magicBox;
    private MagicBoxTween _boxTween;

    //动画第一阶段结束
    private void Finished()
    {
        // Hides the box, and the stage change makes the next background click close the page.
        _magicBox.SetActive(false);
        _stage = 2;
    }

    private void OnClosePanel(GameObject g)
    {
        m_btn_Close.gameObject.SetActive(false);
        for (int i = 0; i < m_card_list.Count; i++)
        {
            m_card_list[i].transform.FindChild("UIFX_disappear").gameObject.SetActive(true);
            m_card_list[i].transform.FindChild("UIFX_disappear").SetMaterialRenderQueue(4300);
            var tween = m_card_list[i].AddComponent<TweenAlpha>();
            tween.from = 1;
            tween.to = 0;
            tween.duration = 0.6f;
            tween.delay = 2f;
        }
        var tweenBg = getChild("Bg").gameObject.AddComponent<TweenAlpha>();
        tweenBg.from = 1;
        tweenBg.to = 0;
        tweenBg.duration = 0.6f;
        tweenBg.delay = 2f;
        // 2.6 s is the 2 s delay plus the 0.6 s fade, so the page closes as the fades end.
        Invoke("Close_Page", 2.6f);
    }

    private void Close_Page()
    {
        Close();
    }
}
