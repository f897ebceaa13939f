/// <summary>
/// Task step (click_type 8): a UI step whose highlight is placed from the clicked widget itself;
/// UIGuider does the work.
/// </summary>
public class TaskGuider : UIGuider
{
    private static TaskGuider _ins;

    private TaskGuider()
    {
    }

    public new static void Dispose()
    {
        _ins = null;
    }

    public new static TaskGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }
            _ins = new TaskGuider();
            return _ins;
        }
    }
}
