/*
 * Turns player and city level-ups and server reward messages into RewardUIData packets for the
 * reward page, or into effects over a city building. The level-up methods build items from config
 * rows. HandleRewardMsg packages PVE rewards the same way, or dispatches floating-item effects for
 * building rewards. Every packet goes through Add_Reward, which either opens the reward page with
 * the packet or, if the page is already open, sends the packet to it by event.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardMgr
{

    /// <summary>
    /// A popup is built only when this level's player_level row has show equal to "1". Each
    /// non-empty tipsN column (N from 1 to 3) becomes a word item with its matching iconN, so a row
    /// that fills only tips1 and tips3 gives two items. The indexer throws if a column is missing.
    /// </summary>
    public void UserLevelUpView(int level)
    {
        Dictionary<string, string> conf = ConfigMgr.Instance.getLine(level, "player_level");
        if (conf["show"] == "1")
        {
            RewardUIData da = new RewardUIData((int)REWARD_OPR_TYPE.USER_UPGRADE);
            da.rOprValue = level;
            for (int i = 1; i <= 3; i++)
            {
                if (conf[string.Format("tips{0}", i)] != string.Empty)
                {
                    RewardItem it = new RewardItem(RewardItemType.Word);
                    it.rWordValue = I18N.T(conf[string.Format("tips{0}", i)]);
                    it.iconName = conf[string.Format("icon{0}", i)];
                    da.rItemList.Add(it);
                }
            }
            Add_Reward(da);
        }
    }

    /// <summary>
    /// Always builds three city-attribute items from the culture, army_scale and hire_scale columns
    /// of the city_level row. Each item takes its icon from appkeyicon and its description from
    /// item_bag. int.Parse throws on a non-numeric column.
    /// </summary>
    public void CityLevelUpView(int level)
    {
        Dictionary<string, string> conf = ConfigMgr.Instance.getLine(level, "city_level");
        RewardUIData da = new RewardUIData((int)REWARD_OPR_TYPE.CITY_UPGRADE);
        da.rOprValue = level;
        RewardItem it = new RewardItem(RewardItemType.CityAttr);
        it.rItemCount = int.Parse(conf["culture"]);
        it.iconName = ConfigMgr.Instance.getValue("levelup_btn_1", "name", "appkeyicon", true);
        it.rWordValue = I18N.T("city_level_1");
        it.IsItem = true;
        it.des = I18N.T(ConfigMgr.Instance.getValue((int)ITEMID.USE_PROSPERITY, "key_description", "item_bag"));
        da.rItemList.Add(it);
        // it is reassigned to a new object before refilling. Changing the previous instance would
        // alter the item already added to the list.
        it = new RewardItem(RewardItemType.CityAttr);
        it.rItemCount = int.Parse(conf["army_scale"]);
        it.iconName = ConfigMgr.Instance.getValue("levelup_btn_2", "name", "appkeyicon", true);
        it.rWordValue = I18N.T("city_level_2");
        it.des = I18N.T(ConfigMgr.Instance.getValue((int)ITEMID.USE_SCALE, "key_description", "item_bag"));
        it.IsItem = true;
        da.rItemList.Add(it);
        it = new RewardItem(RewardItemType.CityAttr);
        it.rItemCount = int.Parse(conf["hire_scale"]);
        it.iconName = ConfigMgr.Instance.getValue("levelup_btn_3", "name", "appkeyicon", true);
        it.rWordValue = I18N.T("city_level_3");
        it.des = I18N.T(ConfigMgr.Instance.getValue((int)ITEMID.USE_REALM, "key_description", "item_bag"));
        it.IsItem = true;
        da.rItemList.Add(it);

        Add_Reward(da);
    }

    public void HandleRewardMsg(int reType, int reID, List<proto.new_message.reward_info> reList)
    {
        // Only PVE_REWARD, BUILD_ADD_DURA and BUILD_UPGRADE are handled; any other reType does
        // nothing.
        if (reType == (int)REWARD_TYPE.PVE_REWARD)
        {
            RewardUIData da = new RewardUIData((int)REWARD_OPR_TYPE.PVE_REWARD);
            da.rOprValue = reID;
            for (int i = 0; i < reList.Count; i++)
            {
                // Each reward_info becomes one item built from its type, id and value, in list
                // order.
                RewardItem it = new RewardItem(reList[i].reward_type, reList[i].reward_id, reList[i].reward_value);
                da.rItemList.Add(it);
            }
            Add_Reward(da);
        }
        else if (reType == (int)REWARD_TYPE.BUILD_ADD_DURA || reType == (int)REWARD_TYPE.BUILD_UPGRADE)
        {
            // Building rewards show only in the city scene and only when the building's land
            // object is found. Otherwise they are dropped without a message.
            if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City)
                return;
            GameObject landObj = CitySceneMgr.Instance.GetCityLandObj(reID);
            if (landObj == null)
                return;
            List<UIFxInfo> fxL = new List<UIFxInfo>();
            for (int i = 0; i < reList.Count; i++)
            {
                UIFxInfo fx = new UIFxInfo(landObj, reList[i].reward_type, reList[i].reward_value);
                fxL.Add(fx);
            }
            // All item effects go out as one list in a single event, each tied to the same land
            // object.
            EventMgr.Instance.DispatchEvent<List<UIFxInfo>>(new CoreEvent<List<UIFxInfo>>((int)ECoreEventType.EGE_PLAY_NET_CITY_GETITEM, fxL));
            // An upgrade also plays the building's level-up effect, after the item effects are
            // dispatched.
            if (reType == (int)REWARD_TYPE.BUILD_UPGRADE)
            {
                CitySceneMgr.Instance.SetBuildLvUpEffect(reID);
            }
        }
    }
    
    public void  Add_Reward(RewardUIData _reData)
    {
        if (UIMgr.Instance.GetPage(EUIPage.UI_Reward) != null)   //如果已经打开
        {
            if (!GuideMgr.Instance.IsGuideing)   //非新手引导
            {
                // If the page is open during a guide, the packet is neither dispatched nor kept.
                EventMgr.Instance.DispatchEvent<RewardUIData>(new CoreEvent<RewardUIData>((int)ECoreEventType.EGE_REWARD_ADD, _reData));
            }
        }
        else
            UIMgr.Instance.Open(EUIPage.UI_Reward, _reData);
    }
}
