using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Magic card collection of the current castle's mage tower, opened after the stars and help time
/// came in. Cards follow Magicinfo.m_Card_sortLsit, three to a row ("item0" to "item2" of each
/// row under CardGrid/CardPanel/Grid_All, where the card-upgrade guide looks for them); a tapped
/// card opens the upgrade page with it, a ready one (state 3) the page that takes it off the ready
/// set. Without tower info for the castle it is asked for first.
/// A new tower info rebuilds the cards, an upgraded card is redrawn in place, and
/// EID_Update_Magic_Exp (magic power changed while this page is open) updates the magic label.
/// </summary>
public class UIMagicCards : UIBase
{
    private readonly string UIAssetName = "MagicCardsUI";
    private const int CardsPerRow = 3;
    private GameObject m_Row;
    private Transform m_Grid;
    private readonly Dictionary<uint, UICardsItem> m_Cards = new Dictionary<uint, UICardsItem>();

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<uint>(ECoreEventType.OnRecvCastleMagicInfo, OnRecvCastleMagicInfo);
        EventMgr.Instance.AddEventListener<MagicCard>(ECoreEventType.EID_ShowUpgradeEffect, OnCardChanged);
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EID_Update_Magic_Exp, OnMagicChanged);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<uint>(ECoreEventType.OnRecvCastleMagicInfo, OnRecvCastleMagicInfo);
        EventMgr.Instance.RemoveEventListener<MagicCard>(ECoreEventType.EID_ShowUpgradeEffect, OnCardChanged);
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EID_Update_Magic_Exp, OnMagicChanged);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        m_Row = getChild("CardGrid/CardPanel/Row").gameObject;
        m_Row.SetActive(false);
        m_Grid = getChild("CardGrid/CardPanel/Grid_All");
        ShowMagic();
        if (DataMgr.Instance.Dic_City_MagicInfo.ContainsKey(DataMgr.CCastleGuid))
        {
            CreateCards();
        }
        else
        {
            NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_requestEx(DataMgr.CCastleGuid);
        }
    }

    private void ShowMagic()
    {
        ResourceData magic = DataMgr.Instance.GetCurCastleInfo().Res_magic;
        getElement<UILabel>("Top/lbl_Magic").text = string.Format("{0}/{1}", magic.CurrentNum, magic.StoreNum);
        getElement<UILabel>("Top/lbl_Stars").text = DataMgr.Instance.UserData.MagicDust.ToString("N0");
    }

    private void CreateCards()
    {
        Magicinfo info = DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid];
        getElement<UILabel>("Top/lbl_Level").text = "Lv " + info.magic_level;
        m_Grid.RemoveAllChild();
        m_Cards.Clear();
        Transform row = null;
        for (int i = 0; i < info.m_Card_sortLsit.Count; i++)
        {
            if (i % CardsPerRow == 0)
            {
                GameObject rowObj = Instantiate(m_Row) as GameObject;
                rowObj.SetGridChild(m_Grid, true);
                row = rowObj.transform;
            }
            MagicCard card = info.Dic_UnLock_cards[info.m_Card_sortLsit[i]];
            GameObject cardObj = Instantiate(KindomSceneMgr.Instance.mCardsItem) as GameObject;
            UICardsItem item = cardObj.AddComponent<UICardsItem>();
            item.Init(card);
            card.go = cardObj;
            m_Cards[card.id] = item;
            cardObj.SetGridChild(row.Find("item" + (i % CardsPerRow)), 0.32f, true);
            uint id = card.id;
            setButtonClickEvent(cardObj, delegate { OpenCard(id); });
        }
        m_Grid.GetComponent<UIGrid>().Reposition();
    }

    private void OpenCard(uint id)
    {
        MagicCard card = DataMgr.Instance.Dic_City_MagicInfo[DataMgr.CCastleGuid].Dic_UnLock_cards[id];
        UIMgr.Instance.Open(card.card_State == 3 ? EUIPage.UI_MagicRemove : EUIPage.UI_CardsUpGrade, card);
    }

    private void OnRecvCastleMagicInfo(CoreEvent<uint> e)
    {
        if (e.Data == DataMgr.CCastleGuid)
        {
            CreateCards();
        }
    }

    /// <summary>
    /// An upgraded or unlocked card arrives as a new MagicCard; it takes over the drawn card.
    /// </summary>
    private void OnCardChanged(CoreEvent<MagicCard> e)
    {
        UICardsItem item;
        if (m_Cards.TryGetValue(e.Data.id, out item))
        {
            item.UpdateInfo(e.Data, true);
            e.Data.go = item.gameObject;
        }
        ShowMagic();
    }

    private void OnMagicChanged(CoreEvent<bool> e)
    {
        ShowMagic();
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
