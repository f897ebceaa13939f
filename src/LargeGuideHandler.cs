/*
 * Lays out a guide circle and a pointing hand using one of four preset layouts. Init caches the
 * circle sprite on Handle, its child "Sprite" hand and the hand's TweenPosition, so Init must run
 * before Show. Show looks up a preset by enum value and writes size, depth, mirror scale and tween
 * endpoints onto those cached components.
 */
using UnityEngine;


public class LargeGuideHandler : GuideHandler
{
    public enum HandleStyle { TaskGuideMgr, BuildingListAndTechnology, TouchPanel, Trainning }

    /// <summary>
    /// Preset values for one layout. A HandScale with an x of -1 mirrors the hand horizontally.
    /// </summary>
    private struct Style
    {
        public readonly Vector2 CircleSize;
        public readonly Vector3 HandScale;
        public readonly Vector2 HandSize;
        public readonly Vector3 HandFromPoint;
        public readonly Vector3 HandToPoint;

        public Style(Vector2 circleSize, Vector3 handScale, Vector2 handSize, Vector3 handFrom, Vector3 handTo)
        {
            CircleSize = circleSize;
            HandScale = handScale;
            HandSize = handSize;
            HandFromPoint = handFrom;
            HandToPoint = handTo;
        }
    }

    private readonly Style[] _styles;



    private UISprite _mSprCircle;
    private UISprite _mSprHandle;
    private TweenPosition _mTpHandle;


    public LargeGuideHandler()
    {
        // Entries are indexed by the HandleStyle value, so their order must match the enum. For
        // example, TouchPanel (2) selects the 84 by 87 circle with a mirrored hand.
        _styles = new[]
            {
                new Style(new Vector2(120, 115), new Vector3(-1, 1, 1), new Vector2(112, 78), new Vector3(-56, 35), new Vector3(-46, 30)),
                new Style(new Vector2(240, 220), new Vector3(1, 1, 1), new Vector2(112, 78), new Vector3(80, 60), new Vector3(50, 38)),
                new Style(new Vector2(84, 87), new Vector3(-1, 1, 1), new Vector2(90, 46), new Vector3(-50, 25), new Vector3(-40, 20)),
                new Style(new Vector2(200, 200), new Vector3(1, 1, 1), new Vector2(112, 78), new Vector3(80, 60), new Vector3(50, 38))
            };
    }

    public override void Init()
    {
        base.Init();
        _mSprCircle = Handle.transform.GetComponent<UISprite>();
        _mSprHandle = Handle.transform.FindChild("Sprite").GetComponent<UISprite>();
        _mTpHandle = _mSprHandle.transform.GetComponent<TweenPosition>();
    }


    public void Show(HandleStyle style, int depth = 1)
    {
        var st = _styles[(int)style];
        Show(st.CircleSize, st.HandScale, Vector2.zero, st.HandFromPoint, st.HandToPoint, depth);
    }

    private void Show(Vector2 circleSize, Vector3 handleScale, Vector2 handleSize, Vector3 handleFrom, Vector3 handleTo, int depth)
    {
        // The depth offsets keep the hand one layer above the circle. For example, depth 1 gives
        // the circle 2 and the hand 3.
        _mSprCircle.depth = depth + 1;
        // Sprite sizes are integers, so the preset size is rounded.
        _mSprCircle.width = Mathf.RoundToInt(circleSize.x);
        _mSprCircle.height = Mathf.RoundToInt(circleSize.y);
        _mSprHandle.depth = depth + 2;
        _mSprHandle.transform.localScale = handleScale;
        // The hand animates back and forth between these two local points.
        _mTpHandle.from = handleFrom;
        _mTpHandle.to = handleTo;
    }
}
