/// <summary>
/// Highlight step (click_type 9): a UI step on the widget of click_region; UIGuider does the work.
/// </summary>
public class HighLightGuider : UIGuider
{
    private static HighLightGuider _ins;

    private HighLightGuider()
    {
    }

    public new static void Dispose()
    {
        _ins = null;
    }

    public new static HighLightGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }
            _ins = new HighLightGuider();
            return _ins;
        }
    }
}
