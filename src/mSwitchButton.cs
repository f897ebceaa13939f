/*
 * A two-state switch whose knob moves along x between +movePoint (true) and -movePoint (false)
 * with a TweenPosition; movePoint is a quarter of the border width. Clicks, and drags when useDarg
 * is set, change value through Set. Set runs the onSwich listeners and then plays the tween
 * forward to off or in reverse to on. Start must run first because it finds the tween and sets its
 * end points.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class mSwitchButton : MonoBehaviour
{
    public List<EventDelegate> onSwich = new List<EventDelegate>();

    public GameObject sliderButton;//滑动按钮
    public UIWidget sliderBorder;//外围边框
    public bool useDarg;

    private TweenPosition tPos = null;
    private int movePoint;
    private bool mState = true;
    public bool value
    {
        get
        {
            return mState;
        }
        set
        {
            Set(value);
        }
    }
    public void Set(bool state)
    {
        // Setting the same state does nothing: no listeners run and no tween plays.
        if (mState != state)
        {
            mState = state;

            // Notify all listeners
            EventDelegate.Execute(onSwich);

            // Before Start, tPos is null, so a state set that early changes value and notifies
            // listeners without moving the knob.
            if (sliderButton != null && tPos != null)
            {
                if (state)
                    tPos.PlayReverse();
                else
                    tPos.PlayForward();
            }
        }
    }
    void OnClick()
    {
        // Restores the full end points, since a drag end may have left from or to at the knob's
        // drop position.
        tPos.from = new Vector3(movePoint, 0, 0);  
        tPos.to = new Vector3(movePoint * -1, 0, 0);
        tPos.duration = 0.2f;
        value = !value;
    }
    void Start()
    {
        Log.W("Start!");
        if (sliderBorder == null)
        {
            sliderBorder = transform.GetComponent<UIWidget>();
        }
        // Example: a border 200 wide gives 50, so the knob travels between x = 50 and x = -50.
        movePoint = sliderBorder.width / 4;
        tPos = sliderButton.transform.GetComponent<TweenPosition>();
        tPos.from = new Vector3(movePoint, 0, 0);
        tPos.to = new Vector3(movePoint * -1, 0, 0);
        if (useDarg &&  sliderButton != null)
        {
            UIDragObject dragObj = sliderButton.AddComponent<UIDragObject>();
            dragObj.target = sliderButton.transform;
            dragObj.dragEffect = UIDragObject.DragEffect.None;
            dragObj.dragMovement = new Vector3(1f, 0, 0);
            BoxCollider col = sliderButton.AddComponent<BoxCollider>();
            col.size = sliderButton.GetComponent<UISprite>().localSize;
           
            UIEventListener listener = UIEventListener.Get(sliderButton);
            listener.onDrag += this.OnSliderBtnDragging;
            listener.onDragEnd += this.OnSliderBtnDragEnd;
        }
        // When starting off, from and to are both -movePoint, so playing forward places the knob
        // at the left end.
        if (!value)
        {
            tPos.from = new Vector3(movePoint * -1, 0, 0);
            tPos.PlayForward();
        }
    }
    void OnSliderBtnDragging(GameObject go, Vector2 delta)
    {
        Vector3 pos = go.transform.localPosition;
        // Keeps the dragged knob within plus or minus movePoint.
        if (pos.x <= movePoint * -1)
        {
            go.transform.localPosition = new Vector3(movePoint * -1, 0, 0);
        }
        else if (go.transform.localPosition.x >= movePoint)
        {
            go.transform.localPosition = new Vector3(movePoint, 0, 0);
        }
    }
    void OnSliderBtnDragEnd(GameObject go)
    {
        Vector3 pos = go.transform.localPosition;
        // Dropping at or left of the center means off; dropping right of it means on.
        if (pos.x <= 0)
        {
            if (value)
            {
                // Tweens from where the knob was dropped to the left end in 0.1 seconds.
                tPos.from.x = go.transform.localPosition.x;
                tPos.to.x = movePoint * -1;
                tPos.duration = 0.1f;
                value = !value;                
            }
            else
            {
                go.transform.localPosition = new Vector3(movePoint * -1, 0, 0);
            }
        }
        else
        {
            if (!value)
            {
                // PlayReverse runs from to back to from, so this animates from the drop position
                // to +movePoint.
                tPos.to.x = go.transform.localPosition.x;
                tPos.from.x = movePoint;
                tPos.duration = 0.1f;
                value = !value;
            }
            else
            {
                go.transform.localPosition = new Vector3(movePoint, 0, 0);
            }
        }
    }
}
