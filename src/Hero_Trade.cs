/*
 * Base class for trade-style march models: Awake finds the modlePos child, Init stores the march
 * info and then runs the subclass's DoInit, and OnDestroy closes the march touch panel.
 */
using UnityEngine;

public abstract class Hero_Trade: ModelBase
{
    protected Transform ModelPos;

    protected virtual void Awake()
    {
        ModelPos = transform.FindChild("modlePos");
    }

    protected abstract void DoInit(marchinfo minfo);

    public void Init(marchinfo minfo)
    {
        CurrentMarchInfo = minfo;
        DoInit(minfo);
    }

    protected virtual void OnDestroy()
    {
        if(UIMgr.Instance != null)
        {
            UIMgr.Instance.Close(EUIPage.UI_MarchTouchPanel);
        }
    }
}
