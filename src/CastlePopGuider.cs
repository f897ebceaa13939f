using UnityEngine;

/// <summary>
/// Kingdom step (click_type 5): the camera goes to UIMgr.KindgomGuidePos, which BaseGuider.Create
/// has set, the touch panel opens on that tile and the button named by click_region is pointed
/// at. The step ends when the guide's completion event arrives.
/// </summary>
public class CastlePopGuider : BaseGuider
{
    private static CastlePopGuider _ins;

    private CastlePopGuider()
    {
        vn = GuideMgr.Instance.CurrentGuideID;
    }

    public static void Dispose()
    {
        _ins = null;
    }

    public static CastlePopGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }
            _ins = new CastlePopGuider();
            return _ins;
        }
    }

    public override void StartGuide()
    {
        string btn = GuideMgr.Instance.PlayerGuideTable[vn.ToString()]["click_region"];
        // The touch panel takes the taps, so the guide layer is put away while it is open.
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
        UIMgr.Instance.GotoKingdom(Mathf.RoundToInt(UIMgr.Instance.KindgomGuidePos.x), Mathf.RoundToInt(UIMgr.Instance.KindgomGuidePos.y), btn);
    }

    public override void CompleteGuide()
    {
        TaskGuideMgr.Instance.Hide_Hand();
        UIMgr.Instance.Close(EUIPage.UI_TouchPanel);
    }
}
