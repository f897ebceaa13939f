/// <summary>
/// Empty step (click_type 99): nothing is shown and the screen is handed back to the player; the
/// step ends by its completion event.
/// </summary>
public class EmptyGuider : BaseGuider
{
    private static EmptyGuider _ins;

    private EmptyGuider()
    {
        vn = GuideMgr.Instance.CurrentGuideID;
    }

    public static void Dispose()
    {
        _ins = null;
    }

    public static EmptyGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }
            _ins = new EmptyGuider();
            return _ins;
        }
    }

    public override void StartGuide()
    {
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
    }

    public override void CompleteGuide()
    {
    }
}
