using UnityEngine;

/// <summary>
/// Drag step (click_type 7): the widget is highlighted like a UI step, but the step ends when a
/// drag on it ends, and its collider keeps its size.
/// </summary>
public class DragGuider : UIGuider
{
    private static DragGuider _ins;

    private DragGuider()
    {
    }

    public new static void Dispose()
    {
        _ins = null;
    }

    public new static DragGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }
            _ins = new DragGuider();
            return _ins;
        }
    }

    protected override void AddCurrentUIEvent(GameObject CurrentClic)
    {
        UIEventListener.Get(CurrentClic).onDragEnd -= GuideMgr.Instance.CurrentEventUIFunc;
        UIEventListener.Get(CurrentClic).onDragEnd += GuideMgr.Instance.CurrentEventUIFunc;
    }

    protected override void DisposeCurrentUIEvent(GameObject CurrentClic)
    {
        UIEventListener.Get(CurrentClic).onDragEnd -= GuideMgr.Instance.CurrentEventUIFunc;
    }
}
