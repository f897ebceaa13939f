/*
 * Shows gold privilege rewards as two side-by-side panels. The current panel lists hero-avatar
 * rewards for levels 1 through the player's privilege, and the next panel covers levels 1 through
 * privilege+1. A horizontal drag slides between the two panels with DOTween. _current records
 * which panel and header are in view, while canDrag and hasInvoke let one press trigger at most
 * one slide. The charge gift list page is hidden while this window is open and shown again when it
 * closes.
 */
using UnityEngine;
using DG.Tweening;

public class UIPrivilegeDetails : UIBase
{
    readonly string UIAssetName = "Buy_PrivilegeUI";
    private UILabel _title;
    private UILabel _desc;
    private Transform _gridCurrent;
    private Transform _gridNext;
    private Transform _item;
    private UISlider _slider;
    private UILabel _sliderText;

    /// <summary>
    /// 1 means the current panel and its header are in view, 2 means the next one; GotoNext and
    /// GotoCurrent return early when already there.
    /// </summary>
    private int _current;

    /// <summary>
    /// Read in fillContent; at this level the next panel is destroyed.
    /// </summary>
    private uint _maxLevel;

    /// <summary>
    /// Distance in pixels from the press position to the pointer during a drag.
    /// </summary>
    private float dragDistance;

    /// <summary>
    /// Holds the pointer position recorded at press, not an offset; it is zeroed on release.
    /// </summary>
    private Vector3 dragOffset;

    /// <summary>
    /// Length of the slide tween in seconds.
    /// </summary>
    private float duration = 0.1f;

    /// <summary>
    /// False while a slide tween runs (until OnComplete), and after a drag judged mostly vertical,
    /// until release.
    /// </summary>
    private bool canDrag = true;

    /// <summary>
    /// Set true once a slide fires during a press, so later drag events in that press cannot fire
    /// another; cleared on each new press.
    /// </summary>
    private bool hasInvoke = true;

    protected override void addEventListener()
    {

    }

    public override void ClickReturnBack()
    {
        // Closes only when IsMax() returns true; otherwise the return-back action does nothing.
        if(!IsMax())
        {
            return;
        }
        this.CloseWindow(null);
    }

    void SetNextTop()
    {
        // At or above the maximum level, only a notice is shown and the header is left unchanged.
        if (DataMgr.Instance.UserData.Privilege >= _maxLevel)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("shop_7"));
            return;
        }
       
        _current = 2;

        int levelUp = DataMgr.Instance.UserData.Privilege + 1;
        _title.text = string.Format("{0}Lv.{1}", I18N.T("shop_2"), levelUp);

        // Fill equals current exp over total needed, so 300 of 1200 gives 0.25.
        _slider.value = DataMgr.Instance.UserData.PrivilegeExp * 1f / ChargeGiftListMsg.GetTotalNeedPrivilegeExp();
        _sliderText.text = DataMgr.Instance.UserData.PrivilegeExp.ToPermil() + "/" + ChargeGiftListMsg.GetTotalNeedPrivilegeExp().ToPermil();
        _slider.gameObject.SetActive(true);
		
		if(DataMgr.Instance.UserData.Privilege < _maxLevel)
		{
			// The remaining exp is total needed minus current exp; it is formatted into shop_3
			// together with the next level.
			_desc.text = I18N.T("shop_4") + "," + string.Format(I18N.T("shop_3"),(ChargeGiftListMsg.GetTotalNeedPrivilegeExp() - DataMgr.Instance.UserData.PrivilegeExp).ToPermil(),DataMgr.Instance.UserData.Privilege + 1);
		}
		else
		{
			_desc.text = I18N.T("player_levelup_tips_4");
        	_slider.value = 0;
		}
    }

    void SetCurrentTop()
    {
        _current = 1;
        _title.text = string.Format("{0}Lv.{1}", I18N.T("shop_2"), DataMgr.Instance.UserData.Privilege);

        _desc.text = string.Format("{0},{1}", I18N.T("shop_4"), I18N.T("shop_5"));

        _slider.gameObject.SetActive(false);
    }

    void SetPrivilegeList(Transform p, int lv)
    {
        // gold_privilege rows are keyed by the level as a string. Their hero_avatar column is a
        // key into the hero_avatar table, and levels with an empty key add no item.
        var privilegeTable = ConfigMgr.Instance.getTable("gold_privilege");
        var heroTable = ConfigMgr.Instance.getTable("hero_avatar");
        // remove all child first.
        DestroyAllChild(p);
        // add child
        for (int i = 1; i <= lv; i++)
        {
            var privilegeInfo = privilegeTable[i.ToString()];
            var heroId = privilegeInfo["hero_avatar"];
            if (string.IsNullOrEmpty(heroId))
            {
                continue;
            }
            var obj = Instantiate(_item.gameObject) as GameObject;
            var heroInfo = heroTable[heroId];
            var iconSprite = obj.transform.FindChild("black/ICON").GetComponent<UISprite>();
			
            iconSprite.spriteName = heroInfo["icon"];
			
            var contentLabel = iconSprite.transform.FindChild("Label").GetComponent<UILabel>();
            contentLabel.text = string.Format(I18N.T("shop_6"), I18N.T(heroInfo["name"]));
            UIUsefulTool.SetGridChild(obj, p);
        }
        // reposition.
        _gridCurrent.GetComponent<UIGrid>().Reposition();
    }

    protected override void fillContent()
    {
        UIEventListener.Get(getChild("Top_title/Btn_Return").gameObject).onClick = this.CloseWindow;
        _title = getElement<UILabel>("Top_title/Bg/lbl_Title");
        _desc = getElement<UILabel>("Upper_Bg/Label_Strength");
        _gridCurrent = getChild("CurrentPanel/Panel/Grid");
        _gridNext = getChild("NextPanel/Panel/Grid");
        _slider = getElement<UISlider>("Upper_Bg/ProgressBar");
        _sliderText = getElement<UILabel>(_slider.transform, "Label");
        _item = getChild("Info");

        _maxLevel = ChargeGiftListMsg.GetMaxPrivilegeLevel();

        // Below privilege 1, the current grid shows level-1 rewards under the next-level header,
        // the next panel is destroyed and no drag handlers are attached.
        if (DataMgr.Instance.UserData.Privilege < 1)
        {
            // only add next
            SetPrivilegeList(_gridCurrent, 1);
            if (_gridNext != null)
            {
                GameObject.DestroyImmediate(_gridNext.gameObject);
                _gridNext = null;
            }
            SetNextTop();
        }
        else
        {
            SetPrivilegeList(_gridCurrent, DataMgr.Instance.UserData.Privilege);
            var scrollDrag = getChild("CurrentPanel/Drag").gameObject;
            UIEventListener.Get(scrollDrag).onPress += OnScrollPress;
            UIEventListener.Get(scrollDrag).onDrag += OnScrollDrag;
            // Below the maximum level, the next grid is filled and its own drag area also receives
            // the handlers.
            if (DataMgr.Instance.UserData.Privilege < _maxLevel)
            {
                SetPrivilegeList(_gridNext, DataMgr.Instance.UserData.Privilege + 1);
                scrollDrag = getChild("NextPanel/Drag").gameObject;
                UIEventListener.Get(scrollDrag).onPress += OnScrollPress;
                UIEventListener.Get(scrollDrag).onDrag += OnScrollDrag;
            }
            else if (_gridNext != null)
            {
                GameObject.DestroyImmediate(_gridNext.gameObject);
                _gridNext = null;
            }
            SetCurrentTop();
        }
    }

    void GotoNext()
    {
        if(_current == 2)
        {
            return;
        }
        
        // These are the cases where fillContent destroyed _gridNext, so sliding would touch a null
        // panel.
        if(DataMgr.Instance.UserData.Privilege == 0 ||  DataMgr.Instance.UserData.Privilege == ChargeGiftListMsg.GetMaxPrivilegeLevel())
        {
			return;
        }

        SetNextTop();

        _current = 2;

        canDrag = false;

        // Both panels move by the width of the current panel's Drag widget. With a width of 720,
        // current moves to -720 while next moves from 720 to 0.
        int offset = _gridCurrent.parent.parent.FindChild("Drag").GetComponent<UIWidget>().width;
        // Only the current panel's tween re-enables dragging on completion.
        _gridCurrent.transform.parent.parent.DOLocalMoveX(-offset, duration).OnComplete(OnComplete);
        _gridNext.transform.parent.parent.DOLocalMoveX(0, duration);
    }

    void OnComplete()
    {
        canDrag = true;
    }

    void GotoCurrent()
    {
        if(_current == 1)
        {
            return;
        }

        SetCurrentTop();

        _current = 1;

        canDrag = false;

        int offset = _gridCurrent.parent.parent.FindChild("Drag").GetComponent<UIWidget>().width;
        _gridCurrent.transform.parent.parent.DOLocalMoveX(0, duration).OnComplete(OnComplete);
        _gridNext.transform.parent.parent.DOLocalMoveX(offset, duration);
    }

    void OnScrollPress(GameObject go, bool pressed)
    {
        if (pressed)
        {
            hasInvoke = false;
            dragOffset = Input.mousePosition;
        }
        else
        {
            dragOffset = Vector3.zero;
            canDrag = true;
        }
    }

    void OnScrollDrag(GameObject go, Vector2 delta)
    {
        if(!canDrag)
        {
            return;
        }
        
        Vector3 center = Input.mousePosition;
        // Moves under one pixel from the press point are ignored.
        dragDistance = Vector3.Distance(center, dragOffset);

        if (dragDistance >= 1)
        {
            Vector3 dragSlope = center - dragOffset;
            // The move must be more horizontal than vertical and the first in this press. Leftward
            // goes to next and rightward to current; any other move blocks dragging until release.
            if (Mathf.Abs(dragSlope.x) > Mathf.Abs(dragSlope.y) && !hasInvoke)
            {
                if (dragSlope.x < 0)
                {
                    // next.
                    GotoNext();
                }
                else
                {
                    // current
                    GotoCurrent();
                }

                hasInvoke = true;
            }
            else
            {
                canDrag = false;
            }
        }
    }

    void DestroyAllChild(Transform p)
    {
        // Runs backwards because DestroyImmediate removes each child at once, which shifts the
        // indices of later ones.
        for (int i = p.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(p.GetChild(i).gameObject);
        }
    }

    protected override void handleLanguage()
    {

    }

    protected override void removeEventListener()
    {

    }

    protected override void afterFillContent()
    {
        // When the next panel survived, it is parked one drag-width to the right, ready for
        // GotoNext to slide it to 0.
        if(_gridNext)
       {
            int offset = _gridCurrent.parent.parent.FindChild("Drag").GetComponent<UIWidget>().width;
            _gridNext.gameObject.SetActive(true);
            _gridNext.transform.parent.parent.localPosition = new Vector3(offset, 0, 0);
       }

       // CloseWindow shows this page again.
       UIMgr.Instance.Hide(EUIPage.UI_Charge_Gift_List);
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);

        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    private void CloseWindow(GameObject go)
    {
        UIMgr.Instance.Show(EUIPage.UI_Charge_Gift_List, null);
        this.Close();
    }
}
