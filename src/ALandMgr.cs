/*
 * Handles taps on an alliance land object. The pointer position is recorded on press, and on
 * release the event counts as a tap only if the pointer moved no further than the UI touch
 * tolerance. A tap closes an open touch panel. Otherwise, if the scene is idle and the player's
 * league castle exists with state 1, it builds grid and building info from the object's name and
 * opens the touch panel with that building's stored level.
 */
using UnityEngine;



public class ALandMgr : MonoBehaviour 
{
    public int m_LandId;

    public int m_BuildId;

    public int m_BuildLv;

    public int m_LandName;


    //--------------

    Vector3 MouseDownPos;
    void OnMouseDown()
    {
        MouseDownPos = Input.mousePosition;
    }
    void OnMouseUp()
    {
        // A release farther than TouchOffset from the press point is treated as a drag and
        // ignored.
        if (Vector3.Distance(Input.mousePosition, MouseDownPos) > UIMgr.Instance.TouchOffset)
        {
            return;
        }

        if (UIMgr.Instance.isTouchPanelOpen)
        {
            UIMgr.Instance.CloseUITouchPanel();
        }
        else 
        {
            if (UICamera.hoveredObject == UICamera.mainCamera.gameObject
                && !UIMgr.Instance.UICamera_is_changing
                && DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 1
                && DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle != null
                )
            {
                //点击事件 走 mgr
                GridInfo _GridInfo = new GridInfo();
                _GridInfo.obj = gameObject;
                CityBuildInfo _Build = new CityBuildInfo();
                // The object's name must parse as an integer, or int.Parse throws. The same number
                // serves as both land id and building id.
                _Build.LandID = int.Parse(this.gameObject.name);
                _Build.BuildID = int.Parse(this.gameObject.name);

                if (DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic != null
                    && DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic.ContainsKey((uint)_Build.BuildID))
                {
                    // The panel opens only when the castle's building dictionary, keyed by uint,
                    // holds this id.
                    _Build.BuildLv = DataMgr.Instance.AlliaCasDataMgr.m_My_League_Castle.Build_Dic[(uint)_Build.BuildID];
                    _GridInfo.Build = _Build;
                    UIMgr.Instance.Open(EUIPage.UI_TouchPanel, _GridInfo);
                }
            }
            
        }
    }
}
