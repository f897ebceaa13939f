using UnityEngine;

/// <summary>
/// Coordinate search of the kingdom map: K, X and Y start at the kingdom shown, and Go moves the
/// map camera to the cell typed in.
/// </summary>
public class UIKingdomSearchPop : UIBase
{
    private readonly string UIAssetName = "Kingdom_SearchPOP";
    private UIInput m_Input_K;
    private UIInput m_Input_X;
    private UIInput m_Input_Y;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        m_Input_K = getElement<UIInput>("Mid/Input_K");
        m_Input_X = getElement<UIInput>("Mid/Input_X");
        m_Input_Y = getElement<UIInput>("Mid/Input_Y");
        m_Input_K.value = DataMgr.CKingID.ToString();
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        setButtonClickEvent(getChild("Bottom/Btn_Go"), OnGo);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnGo(GameObject go)
    {
        // Any field that is not a number keeps the search page open.
        uint k;
        int x, y;
        if (!uint.TryParse(m_Input_K.value, out k) || !int.TryParse(m_Input_X.value, out x) || !int.TryParse(m_Input_Y.value, out y))
        {
            return;
        }
        Close();
        UnityEngineExtends.Click_Btn_GotoTar(k, x, y);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
