/// <summary>
/// Message step (click_type 4): works as the talk step (NpcGuider), with its own instance.
/// </summary>
public class PopGuider : NpcGuider
{
    private static PopGuider _ins;

    private PopGuider()
    {
    }

    public new static void Dispose()
    {
        _ins = null;
    }

    public new static PopGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }
            _ins = new PopGuider();
            return _ins;
        }
    }
}
