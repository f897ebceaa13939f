/*
 * A list row that slides sideways when dragged to uncover the edit and delete buttons on
 * DownPanel. UpPanel and the BoxCollider center always move together. A drag clamps them at ±85,
 * and on release they snap to -85, 0 or 85 using ±45 as the thresholds. Starting a drag first
 * snaps back any sibling row in the parent UIGrid that is left open. init must run before
 * SetItemInfo or any drag, because m_init finds the child widgets and wires the button callbacks.
 */
using UnityEngine;

public class MDragDestoryItem : UIDragDropItem
{
    /// <summary>
    /// 跳转页面移动控制
    /// </summary>
    bool MovePanel = true;

    private GameObject UpPanel;
    private GameObject DownPanel;

    private CollectType m_CollectType;

    private BoxCollider bc;

    private UILabel CID, CName, CPos;
    private UISprite CPic;

    /// <summary>
    /// True while the row rests at a side stop (±85). ReSetGrid reads it on sibling rows to decide
    /// which ones to close.
    /// </summary>
    private bool ItemIsMoved;

    private UIButton m_btn_ItemClick;
    private UIButton m_btn_btn_Edit;
    private UIButton m_btn_btn_Delt;

    private UIGrid Grid;

    /// <summary>
    /// Server id and map coordinates of the saved position. They are used for the jump and copied
    /// into the edit event data.
    /// </summary>
    private uint serverid;
    private int xPosition;
    private int yPosition;

    /// <summary>
    /// Direction gates. Once the row hits a stop, further drag toward that side is ignored until
    /// the row moves back inside the range.
    /// </summary>
    bool MoveRight = true;
    bool MoveLeft = true;

    private void m_init()
    {
        UpPanel = transform.FindChild("UpPanel").gameObject;
        DownPanel = transform.FindChild("DownPanel").gameObject;

        CID = UpPanel.transform.FindChild("lbl_ID").GetComponent<UILabel>();
        CName = UpPanel.transform.FindChild("lbl_Name").GetComponent <UILabel>();
        CPos = UpPanel.transform.FindChild("lbl_Pos").GetComponent<UILabel>();
        CPic = UpPanel.transform.FindChild("Spr_Pic").GetComponent<UISprite>();
        m_btn_btn_Edit = DownPanel.transform.FindChild("btn_Edit").GetComponent<UIButton>();
        m_btn_btn_Delt = DownPanel.transform.FindChild("btn_Delt").GetComponent<UIButton>();

        bc = GetComponent<BoxCollider>();
        m_btn_ItemClick = GetComponent<UIButton>();

        // Limits this drag-drop item to horizontal gestures.
        restriction = Restriction.Horizontal;

        // Callbacks are bound by method name as a string. Renaming GotoTargetPosition,
        // EditTargetPosition or DeltTargetPosition breaks the wiring without a compile error.
        setButtonClickEvent(this.m_btn_ItemClick, this, "GotoTargetPosition");
        setButtonClickEvent(this.m_btn_btn_Edit, this, "EditTargetPosition");
        setButtonClickEvent(this.m_btn_btn_Delt, this, "DeltTargetPosition");

    }

    /// <summary>
    /// Call once per row. Each call to m_init adds another delegate to the onClick lists, so a
    /// second call would fire every handler twice.
    /// </summary>
    public void init(uint kingid, int xid, int yid)
    {
        serverid = kingid;
        xPosition = xid;
        yPosition = yid;
        m_init();
    }

    private void GotoTargetPosition(GameObject go)
    {
        KindomSceneMgr.Instance.GotoTargetPosition(serverid, xPosition, yPosition,false);
    }

    /// <summary>
    /// All three known types set the same sprite name. Any other CollectType leaves the sprite
    /// unchanged.
    /// </summary>
    public void SetItemInfo(string id,string cName,string cPos,CollectType type)
    {
        CID.text = id;
        CName.text = cName;
        CPos.text = cPos;
        m_CollectType = type;

        if (type == CollectType.Favourite)
        {
            CPic.spriteName = "spr_jinBi";
        }
        else if (type == CollectType.Friend)
        {
            CPic.spriteName = "spr_jinBi";
        }
        else if (type == CollectType.Enemy)
        {
            CPic.spriteName = "spr_jinBi";
        }
    }


    /// <summary>
    /// These empty overrides replace the base class's press and drag handling.
    /// </summary>
    protected override void OnPress(bool isPressed)
    {
    }
    protected override void  OnDragDropStart()
    {
        // Siblings are closed before the base drag start runs, so only one row is open at a time.
        ReSetGrid();
        base.OnDragDropStart();
    }

    protected override void OnDrag(Vector2 delta)
    {
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        // Vertical motion is discarded, so only delta.x moves the panel.
        MovePanel = false;
        delta.y = 0;
        //往右滑动
        if (delta.x > 0 && MoveRight)
        {
            UpPanel.transform.localPosition = UpPanel.transform.localPosition + (Vector3)delta;
            // The collider center follows the panel so the clickable area stays over the visible
            // content.
            bc.center = bc.center + (Vector3)delta;

            //修正位置
            if ( UpPanel.transform.localPosition.x >= 85)
            {
                MoveToRight();
                MoveRight = false;
                MoveLeft = true;
                return;
            }
            // Moving right from the left stop: once x passes -85, leftward drag is allowed again.
            if ( UpPanel.transform.localPosition.x > -85)
            {
                MoveLeft = true;
            }
          
        }
        if (delta.x < 0 && MoveLeft)
        {
            UpPanel.transform.localPosition = UpPanel.transform.localPosition + (Vector3)delta;
            bc.center = bc.center + (Vector3)delta;
            // Example: at x = 80 after the right stop, a delta of -5 gives 75 < 85. That
            // re-enables MoveRight. Reaching -85 snaps the row left.
            if (UpPanel.transform.localPosition.x <= -85)
            {
                MoveToLeft();
                MoveLeft = false;
                MoveRight = true;
            }
            else if(UpPanel.transform.localPosition.x < 85)
            {
                MoveRight = true;
            }
        }  
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // The three tests do not overlap. Example: x = -50 snaps left, x = 30 snaps to center, x =
        // 60 snaps right.
        if (UpPanel.transform.localPosition.x < -45)
        {
            MoveToLeft();
        }

        if (UpPanel.transform.localPosition.x > 45)
        {
            MoveToRight();
        }

        if (UpPanel.transform.localPosition.x >= -45 && UpPanel.transform.localPosition.x <= (45))
        {
            MoveToCenter();
        }

        base.OnDragDropRelease(surface);
    }

    /// <summary>
    /// Grid is cached from the parent on first use. Every child of that grid must carry this
    /// component, otherwise reading ItemIsMoved on a null component throws.
    /// </summary>
    void ReSetGrid()
    {
        if (Grid == null)
        {
            Grid = transform.parent.GetComponent<UIGrid>();
        }
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            {
                if (Grid.transform.GetChild(i).GetComponent<MDragDestoryItem>() == this)
                {
                    continue;
                }

                if (Grid.transform.GetChild(i).GetComponent<MDragDestoryItem>().ItemIsMoved)
                {
                    Grid.transform.GetChild(i).GetComponent<MDragDestoryItem>().MoveToCenter();
                }
            }
        }
    }

    void MoveToLeft()
    {
        UpPanel.transform.localPosition = new Vector3(-85, 0, 0);
        bc.center = new Vector3(-85, 0, 0); ;
        ItemIsMoved = true;
    }
    void MoveToRight()
    {
        UpPanel.transform.localPosition = new Vector3(85, 0, 0);
        bc.center = new Vector3(85, 0, 0);
        ItemIsMoved = true;
    }
    /// <summary>
    /// Public so ReSetGrid can close sibling rows. It also resets every drag gate and flag.
    /// </summary>
    public void MoveToCenter()
    {
        UpPanel.transform.localPosition = Vector3.zero;
        bc.center = Vector3.zero;
        ItemIsMoved = false;
        MovePanel = true;
        MoveLeft = true;
        MoveRight = true;
    }

    protected void setButtonClickEvent(UIButton go, MonoBehaviour target ,string method)
    {
        // EventDelegate resolves the method by name on the target at call time.
        EventDelegate ed = new EventDelegate(target, method);
        go.onClick.Add(ed);
    }

    private void EditTargetPosition()
    {
        // Order matters to event 301 listeners: index 0 is the name, 1 the server id, 2 x, and 3
        // y, all as strings.
        string[] data = new string[4];
        data[0] = CName.text;
        data[1] = serverid.ToString();
        data[2] = xPosition.ToString();
        data[3] = yPosition.ToString();

        EventMgr.Instance.DispatchEvent(new CoreEvent<string[]>(301, data));
    }

    private void DeltTargetPosition()
    {
        string[] data = new string[4];
        data[0] = CName.text;
        data[1] = serverid.ToString();
        data[2] = xPosition.ToString();
        data[3] = yPosition.ToString();

    }
}
