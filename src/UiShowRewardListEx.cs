/*
 * Shows a list of RewardListItem entries passed as open data for two seconds, then closes. It
 * reuses the TaskReWardUI asset. Each entry sets the shared RewardItem template and clones it into
 * one GridItem clone, which is laid out and then placed under RewardPanel. Resource entries use
 * the icon_show sprite with the frame hidden; other entries get the item icon, a rarity frame and
 * an item count marker.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// code for : UI center to show all rewars arrived
/// </summary>
public class UiShowRewardListEx : UIBase {
    #region Custome methods

    private const float RewardViewTime = 2f;

    List<RewardListItem> _rewards;

    private GameObject m_RewardPanel;
    private GameObject m_GridItem;
    private GameObject m_Reward_item;

    private UISprite m_Icon;
    private UILabel m_lbl_Count;

    private List<GameObject> m_Grid_list = new List<GameObject>();
    private void Awake() {
        // anb names the asset that Open loads from the ui.ab bundle.
        anb = "TaskReWardUI";
    }

    public override void Open(UIData uidata, object data = null) {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", anb);
    }

    protected override void fillContent() {
        base.fillContent();
        // A null or non-list m_Data leaves _rewards null; InitItems then builds nothing, but the
        // close timer still starts.
        _rewards = m_Data as List<RewardListItem>;
        InitFields();
    }

    public override void ClickReturnBack() {
    }

    private void InitFields()
    {
        m_RewardPanel = getChild("RewardPanel").gameObject;
        m_GridItem = getChild("GridItem").gameObject;
        m_Reward_item = getChild("RewardItem").gameObject;

        m_Icon = getElement<UISprite>(m_Reward_item.transform, "Icon");
        m_lbl_Count = getElement<UILabel>(m_Reward_item.transform, "lbl_Des");

        SetReWard();
    }

    private void SetReWard()
    {
        m_Grid_list.Clear();
        InitItems();
        Invoke("Close_UI", RewardViewTime);
    }

    #region InitReward
    /// <summary>
    /// Init resource reward
    /// </summary>
    private void InitRes(UISprite icon, UILabel lbl, int id, int count) {
        // Resources hide the bg0 rarity frame that InitItem turns on, since both write to the one
        // shared template.
        var bg = getElement<UISprite>(icon.transform, "bg0");
        icon.spriteName = ConfigMgr.Instance.getValue(id, "icon_show", "item_bag");
        lbl.text = "+" + count;
        if (bg) {
            bg.gameObject.SetActive(false);
        }
    }

    private void InitItem(UISprite icon ,UILabel lbl ,int id,int count) {
        var bg = getElement<UISprite>(icon.transform, "bg0");
        // bg0 is enabled again because a resource entry set earlier may have hidden it on the
        // shared template.
        bg.gameObject.SetActive(true);
        icon.spriteName = ConfigMgr.Instance.getValue(id, "icon", "item_bag");
        lbl.text = "+" + count;
        bg.spriteName = Utils.GetQ(ConfigMgr.Instance.getValue(id, "rare", "item_bag"));
        // The item's item_bag row, looked up with the id as a string key, is passed to
        // Utils.CreateItemCount under the frame.
        Utils.CreateItemCount(bg.transform, ConfigMgr.Instance.getTable("item_bag")[id.ToString()], false, 0u);
    }
    #endregion

    private void InitItems() {
        if (_rewards != null && _rewards.Count > 0) {
            var gird = Instantiate(m_GridItem) as GameObject;
            if (gird == null) {
                Log.ETag("assets", "克隆失败");
                return;
            }
            var uiGrid = gird.GetComponent<UIGrid>();

            // Each entry sets the template before it is cloned, so the Init call must stay ahead
            // of Instantiate.
            for (int i = 0, max = _rewards.Count; i < max; ++i) {
                var reward = _rewards[i];
                if (reward.ItemType == RewardType.Res)
                {
                    InitRes(m_Icon, m_lbl_Count, reward.ItemId, reward.ItemCount);
                    var colone = Instantiate(m_Reward_item) as GameObject;
                    colone.SetGridChild(uiGrid.transform);
                }
                else
                {
                    InitItem(m_Icon, m_lbl_Count, reward.ItemId, reward.ItemCount);
                    var colone = Instantiate(m_Reward_item) as GameObject;
                    colone.SetGridChild(uiGrid.transform);
                }
            }

            // The grid is laid out while it is still detached and is then moved under RewardPanel.
            uiGrid.Reposition();
            gird.SetGridChild(m_RewardPanel.transform);
            gird.AddComponent<ReWardShowItem>().Init(true);
        }
    }

    private void Close_UI() {
        Close();
    }
    #endregion
}
