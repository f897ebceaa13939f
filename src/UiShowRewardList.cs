using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// code for : UI center to show all rewars arrived
/// </summary>
public class UiShowRewardList : UIBase {
    #region Custome methods

    private void Awake() {
        // An empty asset name is set before Open runs, so the load in Open requests it from ui.ab.
        anb = string.Empty; //don't need a package
    }

    List<RewardListItem> _rewards;

    public override void Open(UIData uidata, object data = null) {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", anb);

    }

    protected override void fillContent() {
        base.fillContent();
        // Data that is not a List<RewardListItem> leaves _rewards null.
        _rewards = m_Data as List<RewardListItem>;
    }

    #endregion
}

/// <summary>
/// code for : an item for a reward Item
/// </summary>
public class RewardListItem {
    public RewardType ItemType;
    public int ItemId;
    public int ItemCount;
}
