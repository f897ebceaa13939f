using UnityEngine;

/// <summary>
/// Explain bubble opened by UIMgr.ExplainTips with an ExplainTipsData: shows the text at the given
/// position, opening in the given direction. UIMgr closes it when the press ends.
/// </summary>
public class UIExplainTips : UIBase
{
    private UIWidget bg;
    private UILabel lblTips;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", uidata.UIName);
    }

    protected override void fillContent()
    {
        ExplainTipsData expl = (ExplainTipsData)m_Data;
        bg = getElement<UIWidget>("bg");
        lblTips = getElement<UILabel>("bg/lbl_tips");
        lblTips.text = expl.tips;

        // The bubble grows away from its anchor point.
        switch (expl.TipDirection)
        {
            case TipDirection.Bottom2Top:
                bg.pivot = UIWidget.Pivot.Bottom;
                break;
            case TipDirection.Lt2Rb:
                bg.pivot = UIWidget.Pivot.TopLeft;
                break;
            case TipDirection.Lb2Rt:
                bg.pivot = UIWidget.Pivot.BottomLeft;
                break;
        }

        // A local position is in UI units; otherwise it is a world position, and the offset is
        // added in UI units after it.
        if (expl.IsLocal)
        {
            bg.transform.localPosition = new Vector3(expl.position.x, expl.position.y, 0f);
        }
        else
        {
            bg.transform.position = new Vector3(expl.position.x, expl.position.y, bg.transform.position.z);
        }
        bg.transform.localPosition += new Vector3(expl.Offset.x, expl.Offset.y, 0f);
    }
}
