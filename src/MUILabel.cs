/*
 * Base types for labels drawn over the kingdom map. The constructor finds a named template under
 * the scene tag page, then calls the subclass's Init. SetInfo finds the shared "KindomMapLabel"
 * root on first use and calls the subclass's DoSetInfo only when that root exists. Dispose
 * destroys the created GameObject. MapCastleBaseUI adds name colouring based on the owner's
 * relation to the player.
 */
using UnityEngine;
using System;

public abstract class MapBaseUI : IDisposable
{
    /// <summary>
    /// Static, so one root is shared by every label of every subclass. It is looked up again only
    /// while it is still null.
    /// </summary>
    protected static Transform KindomMapLabel_Root = null;

    public GameObject Go;
    protected Transform Prefab;

    protected MapBaseUI(string name)
    {
        Prefab = UIMgr.Instance.GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild(name);

        // This virtual call in the base constructor runs the subclass's Init before the subclass
        // constructor body runs. Init must not rely on fields set there.
        DoInit();
    }

    void DoInit()
    {
        Init();
    }

    protected abstract void Init();

    public void SetInfo(UIKingdomSpriteMgr uicast)
    {
        if (KindomMapLabel_Root == null)
        {
            KindomMapLabel_Root = UIMgr.Instance.SceneTagRoot.Find("KindomMapLabel");
        }
        if (KindomMapLabel_Root != null)
        {
            DoSetInfo(uicast);
        }
        else
        {
            // Without the root, DoSetInfo is skipped and only a log line is written. A later
            // SetInfo call retries the lookup.
            Log.ETag("assets","SetInfo 找不到KindomMapLabel");
        }
    }

    protected abstract void DoSetInfo(UIKingdomSpriteMgr uicast);

    public void Dispose()
    {
        // Unity's bool conversion is false for both null and already destroyed objects, so Dispose
        // can be called more than once.
        if (Go)
        {
            UnityEngine.Object.Destroy(Go);
            Go = null;
        }
    }
}

public abstract class MapCastleBaseUI : MapBaseUI
{
    protected MapCastleBaseUI(string name) : base(name)
    {
    }

    /// <summary>
    /// The checks run in priority order: the player's own castle gets gold, a missing league on
    /// either side gets plain text, the same league gets blue, an enemy league gets red, a friendly
    /// league gets green, and anything else gets plain text. For example, if _leagueid equals the
    /// player's league, the text becomes "[00BDFF]name[-]" in NGUI colour markup. Enemy is checked
    /// first, so a league in both lists shows red.
    /// </summary>
    protected void Set_Castle_Name_Color(UILabel _label, string _Content, ulong _Userid, uint _leagueid)
    {
        if (_Userid == DataMgr.Instance.UserData.UserID)
        {
            _label.text = string.Format("[{0}]{1}[-]", "F2E32E", _Content);
            return;
        }
        //玩家没有联盟或者要判断的城堡 没有联盟 设置为默认颜色
        if (DataMgr.Instance.UserData.LeagueID == 0 || _leagueid == 0)
        {
            _label.text = _Content;
            return;
        }
        //玩家本人的联盟
        if (DataMgr.Instance.UserData.LeagueID == _leagueid)
        {
            _label.text = string.Format("[{0}]{1}[-]", "00BDFF", _Content);
            return;
        }
        for (int i = 0; i < DataMgr.Instance.AlliaCasDataMgr.m_Enemy_League_List.Count; i++)
        {
            if (_leagueid == DataMgr.Instance.AlliaCasDataMgr.m_Enemy_League_List[i])
            {
                _label.text = string.Format("[{0}]{1}[-]", "FF391A", _Content);
                return;
            }
        }
        for (int j = 0; j < DataMgr.Instance.AlliaCasDataMgr.m_Friendly_League_List.Count; j++)
        {
            if (_leagueid == DataMgr.Instance.AlliaCasDataMgr.m_Friendly_League_List[j])
            {
                _label.text = string.Format("[{0}]{1}[-]", "00F47B", _Content);
                return;
            }
        }
        _label.text = _Content;
    }
}
