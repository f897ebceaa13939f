using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reward page opened by RewardMgr.Add_Reward with a RewardUIData (player or city level-up, PVE
/// reward): the level reached and one row per RewardItem. Rewards arriving while it is open
/// (EGE_REWARD_ADD) wait their turn; the button shows the next one or closes the page.
/// </summary>
public class UIReward : UIBase
{
    private Queue<RewardUIData> m_Rewards = new Queue<RewardUIData>();
    private UILabel lblLevel;
    private UIGrid grid;
    private GameObject itemTemp;
    private GameObject wordTemp;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    protected override void fillContent()
    {
        lblLevel = getElement<UILabel>("bg/lbl_level");
        grid = getElement<UIGrid>("bg/Grid");
        itemTemp = getChild("bg/Item").gameObject;
        wordTemp = getChild("bg/Word").gameObject;
        itemTemp.SetActive(false);
        wordTemp.SetActive(false);
        setButtonClickEvent(getChild("bg/btn_ok"), delegate (GameObject go)
        {
            ShowNext();
        });
        ShowReward((RewardUIData)m_Data);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<RewardUIData>(ECoreEventType.EGE_REWARD_ADD, OnAddReward);
    }

    protected override void removeEventListener()
    {
        base.removeEventListener();
        EventMgr.Instance.RemoveEventListener<RewardUIData>(ECoreEventType.EGE_REWARD_ADD, OnAddReward);
    }

    private void OnAddReward(CoreEvent<RewardUIData> e)
    {
        m_Rewards.Enqueue(e.Data);
    }

    private void ShowNext()
    {
        if (m_Rewards.Count > 0)
            ShowReward(m_Rewards.Dequeue());
        else
            Close();
    }

    private void ShowReward(RewardUIData da)
    {
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            grid.transform.GetChild(i).gameObject.Destroy();
        }

        // rOprValue is the level reached for level-ups and the PVE id otherwise.
        bool upgrade = da.rOprType != (int)REWARD_OPR_TYPE.PVE_REWARD;
        lblLevel.gameObject.SetActive(upgrade);
        lblLevel.text = da.rOprValue.ToString();

        for (int i = 0; i < da.rItemList.Count; i++)
        {
            RewardItem it = da.rItemList[i];
            GameObject go = Instantiate(it.IsItem ? itemTemp : wordTemp) as GameObject;
            go.SetGridChild(grid.transform);
            UISprite icon = go.transform.FindChild("Icon").GetComponent<UISprite>();
            UILabel lblName = go.transform.FindChild("lbl_name").GetComponent<UILabel>();
            if (it.rType == RewardItemType.Item)
            {
                icon.spriteName = ConfigMgr.Instance.getValue(it.rItemId, "icon", "item_bag");
                lblName.text = I18N.T(ConfigMgr.Instance.getValue(it.rItemId, "key_name", "item_bag"));
            }
            else
            {
                icon.spriteName = it.iconName;
                lblName.text = it.rWordValue;
            }
            if (it.IsItem)
            {
                go.transform.FindChild("lbl_count").GetComponent<UILabel>().text = "+" + it.rItemCount;
            }
            // A row with a description shows it in a tip while its icon is held.
            if (it.des != string.Empty)
            {
                setButtonPressEvent(icon.gameObject, delegate (GameObject g, bool pressed)
                {
                    UIMgr.Instance.ExplainTips(it.des, pressed,
                        UIUsefulTool.GetScreenPos(UICamera.currentCamera, g.transform.position), TipDirection.Bottom2Top, true);
                });
            }
        }
        grid.Reposition();
    }

    public override void ClickReturnBack()
    {
        ShowNext();
    }
}
