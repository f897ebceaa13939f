/*
 * Drives a foldable item panel. InitFields wires the grid, row height and unfold button and
 * subscribes to event 602. RefreshPanel recomputes the collapsed and expanded heights from the
 * grid's child count, and Unfold tweens the panel between them. With more than two items, the
 * collapsed view shows two rows plus a label with the hidden count; with two or fewer, the button
 * is hidden. InitFields must run before the other methods, and OnDestroy removes the event
 * subscription.
 */
using UnityEngine;
using DG.Tweening;

public class mDropDownPanel : MonoBehaviour
{
    [HideInInspector]
    public bool IsOpening = true;

    private UIWidget viewPanel;
    private UIButton btn_Unfold;
    private UIGrid ItemGrid;
    private UILabel lbl_ItemNum;
    private UISprite arrow;

    private int ItemHeight;
    private int StartHeight;
    private int EndHeight;

    private bool isClick;

    Tweener tweenerViewPanelHeight;

    public void InitFields(UIWidget panel, UIButton btn, UIGrid grid, UILabel itemNum, int itemHeight)
    {
        viewPanel = panel;
        btn_Unfold = btn;
        ItemGrid = grid;
        ItemHeight = itemHeight;
        lbl_ItemNum = itemNum;
        arrow = btn_Unfold.transform.Find("Arrow").GetComponent<UISprite>();
        // The button reaches Unfold by method name, so renaming Unfold silently breaks the click.
        EventDelegate ed = new EventDelegate(this, "Unfold");

        btn_Unfold.onClick.Add(ed);

        EventMgr.Instance.AddEventListener<bool>(602, MsgDownState);
    }

    void OnDestroy()
    {
        EventMgr.Instance.RemoveEventListener<bool>(602, MsgDownState);
    }

    void MsgDownState(CoreEvent<bool> e)
    {
        // The event carries a requested open state. It is ignored when the panel is already in
        // that state or has too few items to fold; otherwise the button's click runs Unfold to
        // toggle it.
        if (e.Data == IsOpening || ItemGrid.transform.childCount <= 2)
        {
            Debug.Log("不满足打开条件");
            return;
        }

        EventDelegate.Execute(btn_Unfold.onClick);
    }

    public void SetItem(GameObject item)
    {
        if (ItemGrid != null)
        {
            item.SetGridChild(ItemGrid.transform);
        }
    }

    public void RefreshPanel()
    {
        ItemGrid.Reposition();
        int itemNum = ItemGrid.transform.childCount;

        if (itemNum > 0)
        {
            viewPanel.gameObject.SetActive(true);

            //物品只有两个
            if (itemNum <= 2)
            {
                lbl_ItemNum.text = "0";
                viewPanel.height = ItemHeight*itemNum;
                btn_Unfold.gameObject.SetActive(false);
                lbl_ItemNum.gameObject.SetActive(false);
            }
            else
            {
                lbl_ItemNum.text = (itemNum - 2).ToString();
                // For example, an ItemHeight of 60 with 5 children gives a StartHeight of 120, an
                // EndHeight of 300 and a label of 3.
                StartHeight = ItemHeight*2;
                EndHeight = ItemHeight*itemNum;
                lbl_ItemNum.gameObject.SetActive(!IsOpening);
                // When IsOpening is false the height is not set here, so it keeps whatever value
                // it already had.
                if (IsOpening)
                {
                    viewPanel.height = EndHeight;
                    btn_Unfold.normalSprite = "Spr_Main_Renwushu1";
                    arrow.spriteName = "Spr_Main_Renwushu02";
                    arrow.depth = 9;
                    arrow.transform.localPosition = new Vector3(0f, -40f, 0f);
                }
                btn_Unfold.gameObject.SetActive(true);
            }
        }
        else if (itemNum == 0)
        {
            StartHeight = 0;
            EndHeight = 0;
            viewPanel.gameObject.SetActive(false);
        }

        //repostion子物品之后刷新按钮的位置
        EventSysteam.RaiseUpdateBtnPositionY();
    }


    public void Unfold()
    {
        // Killing the running tween keeps two height tweens from writing the panel at the same
        // time during rapid clicks.
        if (tweenerViewPanelHeight != null)
        {
            tweenerViewPanelHeight.Kill();
        }

        IsOpening = !IsOpening;
        if (IsOpening)
        {
            tweenerViewPanelHeight = DOTween.To(() => viewPanel.height, x => viewPanel.height = x, EndHeight, 0.2f)
                .OnComplete(() =>
                {
                    // The callback can fire after the button object is destroyed, so the Unity
                    // object check guards the sprite and label updates.
                    if (btn_Unfold)
                    {
                        btn_Unfold.normalSprite = "Spr_Main_Renwushu1";
                        arrow.spriteName = "Spr_Main_Renwushu02";
                        arrow.transform.localPosition = new Vector3(0f, -40f, 0f);
                        lbl_ItemNum.gameObject.SetActive(false);
                    }
                });
        }
        else
        {
            tweenerViewPanelHeight = DOTween.To(() => viewPanel.height, x => viewPanel.height = x, StartHeight, 0.2f)
                .OnComplete(() =>
                {
                    if (btn_Unfold)
                    {
                        btn_Unfold.normalSprite = "Spr_Main_Renwushu";
                        arrow.spriteName = "Spr_Main_Renwushu01";
                        lbl_ItemNum.gameObject.SetActive(true);
                        arrow.transform.localPosition = new Vector3(0f, -20f, 0f);
                    }
                });
        }
    }
}
