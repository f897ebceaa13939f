using UnityEngine;
using proto.new_message;

/// <summary>
/// Tap target on a building's free-finish or alliance-help effect in the city. With an operate type
/// the tap asks for the free finish of that queue; with internal_operate_type_none it asks the
/// alliance for help with the bar.
/// </summary>
public class CityCommonIcon : MonoBehaviour
{
    private BarInfo m_Bar;
    private internal_operate_type m_Type;

    public void OnFreeInit(BarInfo bar, internal_operate_type type)
    {
        m_Bar = bar;
        m_Type = type;
        UIEventListener.Get(gameObject).onClick = OnIconClick;
    }

    void OnIconClick(GameObject go)
    {
        if (m_Type == internal_operate_type.internal_operate_type_none)
        {
            NetMgr.Instance.UINetAlliaceMsg.Send_LeagueHelp_Request(m_Bar);
        }
        else
        {
            DataMgr.Instance.c2s_AdvanceFinish_request(m_Type);
        }
    }
}
