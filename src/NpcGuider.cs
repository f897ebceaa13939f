/*
 * A lazily created, reused guide step whose vn (the current guide id) is refreshed on each
 * Instance read, so it always saves and advances the step that is current now. StartGuide shows
 * the block and hooks its click; the click hides the block, saves vn, then asks GuideMgr for what
 * follows.
 */
using UnityEngine;

/// <summary>
/// Talk step (click_type 3): the guide block covers the screen, and a tap on it ends the step and
/// opens the next one.
/// </summary>
public class NpcGuider : BaseGuider
{
    private static NpcGuider _ins;

    protected NpcGuider()
    {
        vn = GuideMgr.Instance.CurrentGuideID;
    }

    public static void Dispose()
    {
        _ins = null;
    }

    public static NpcGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }
            _ins = new NpcGuider();
            return _ins;
        }
    }

    public override void StartGuide()
    {
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(true);
        GuideMgr.Instance.GuideBlock.SetActive(true);
        UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
        UIEventListener.Get(GuideMgr.Instance.GuideBlock).onClick = OnBlockClick;
    }

    void OnBlockClick(GameObject go)
    {
        UIEventListener.Get(go).onClick = null;
        CompleteGuide();
        // Runs after the save request, with the same vn.
        GuideMgr.Instance.OpenRechange(vn, GuideMgr.condition_type.GuideComplete);
    }

    public override void CompleteGuide()
    {
        // Cleared here too, so a CompleteGuide called outside a tap leaves no handler on the
        // shared block.
        UIEventListener.Get(GuideMgr.Instance.GuideBlock).onClick = null;
        GuideMgr.Instance.GuideBlock.SetActive(false);
        GuideMgr.Instance.Send_SaveGuideStep_Request(vn);
    }
}
