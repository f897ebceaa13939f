/*
 * Runs one UI-widget step of a guided tutorial. StartGuide reads the step's row from the
 * "player_guide" table, then a coroutine hosted on GuideMgr polls each frame, for up to six
 * seconds, for the target widget by path. A found widget is handled in one of two ways. Most steps
 * move it under GuideRoot on the Guide layer with the mask shown, while steps in
 * GuideConstants.Skips leave it in place and show the city mask; either way a highlight box with
 * an arrow is attached and a click handler is registered. A missing widget either jumps to the
 * step's skip_id or stops the guide, and CompleteGuide later restores the parent, layer, collider
 * size and handler. State is shared through GuideMgr.Instance (current widget, its saved parent,
 * the highlight copy), so StartGuide must run before CompleteGuide for the same step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGuider : BaseGuider
{
    /// <summary>
    /// Padding added to both configured highlight dimensions in SetHighBox; for example
    /// highlight_size "120|60" yields a 160 by 100 box. CompleteGuide also passes it as the size
    /// when hiding.
    /// </summary>
    private const int fillupValue = 40;
    /// <summary>
    /// Set from the step's click_region before any search; SetHighBox and IsShowSprite_mask call
    /// string methods on it, so it must be set before either runs.
    /// </summary>
    protected string m_click_region;
    /// <summary>
    /// Parsed from highlight_size in StartGuide and kept so LockBtn can reuse the same box size.
    /// </summary>
    protected int HighBoxWidth;
    protected int HighBoxHeight;
    //偏移量
    private int m_offsets = 0;
    /// <summary>
    /// Start time of the widget search; the polling loop gives up 6 seconds after it.
    /// </summary>
    private float lastTime = 0f;

    /// <summary>
    /// 单例
    /// </summary>
    private static UIGuider _ins;

    /// <summary>
    /// Stamps vn with the guide ID current at creation; Instance refreshes it on every later
    /// access.
    /// </summary>
    protected UIGuider() 
    {
        vn = GuideMgr.Instance.CurrentGuideID;
    }

    /// <summary>
    /// Drops the cached instance, so the next Instance access builds a new object with default
    /// field values.
    /// </summary>
    public static void Dispose()
    {
        _ins = null;
    }

    /// <summary>
    /// Looked up by name under GuideRoot on every access rather than cached, so it expects a child
    /// named Sprite_mask there.
    /// </summary>
    private GameObject Sprite_mask
    {
        get
        {
            return GuideMgr.Instance.GuideRoot.FindChild("Sprite_mask").gameObject;
        }
    }

    /// <summary>
    /// Puts a given transform straight into guided state, without the search coroutine. It records
    /// the original parent, moves the widget under GuideRoot on the Guide layer, routes UI events
    /// through the front camera, registers the click, and shows the mask and a highlight with no
    /// offset. It uses the stored box size and m_click_region, so a step must have been started
    /// first.
    /// </summary>
    internal void LockBtn(Transform trans)
    {
        GuideMgr.Instance.CurrentUIwidget = trans;
        GuideMgr.Instance.CurrentUIwidget.transform.collider.enabled = true;
        // The parent must be saved before the next line moves the widget, because CompleteGuide
        // reparents back to this saved value.
        GuideMgr.Instance.CurrentUIwidgetParent = GuideMgr.Instance.CurrentUIwidget.transform.parent;
        GuideMgr.Instance.CurrentUIwidget.transform.parent = GuideMgr.Instance.GuideRoot;	///引导组件 下
        GuideMgr.Instance.CurrentUIwidget.gameObject.SetLayer((int) ELayer.Guide);								///【HighBox】并包含下级节点的所有层级 设置为 Guide
        // With the widget on the Guide layer above the mask, events go through the front-most UI
        // camera so the click reaches it.
        UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
        AddCurrentUIEvent(GuideMgr.Instance.CurrentUIwidget.gameObject);
        UpdateCurrentUIwidgetShow();
        IsShowSprite_mask(true);
        SetHighBox(true, HighBoxWidth, HighBoxHeight, 0);
    }

    /// <summary>
    /// Each access rewrites vn with GuideMgr's current guide ID, so one shared object always serves
    /// whichever step is active.
    /// </summary>
    public static UIGuider Instance
    {
        get
        {
            if (_ins != null)
            {
                _ins.vn = GuideMgr.Instance.CurrentGuideID;
                return _ins;
            }

            _ins = new UIGuider();
            return _ins;
        }
    }

    protected string[] SplitStr(string Str, char m_char)
    {
        string[] Str1 = Str.Split(m_char);
        return Str1;
    }

    /// <summary>
    /// Stores the step's settings in fields for the coroutine, which is started on
    /// GuideMgr.Instance and so runs under that object's lifetime.
    /// </summary>
    private void StartUIwidgetGuide(string click_region, int m_HighBoxWidth, int m_HighBoxHeight, int offsets)
    {
        m_click_region = click_region;
        HighBoxWidth = m_HighBoxWidth;
        HighBoxHeight = m_HighBoxHeight;
        m_offsets = offsets;

        GuideMgr.Instance.StartCoroutine(UIwidgetTryGet());
    }

    //获取控件
    private IEnumerator UIwidgetTryGet()
    {
        // Exits at once if a widget is already held; CompleteGuide clears Temp_CurrentUIwidget so
        // the next step can search again.
        if (GuideMgr.Instance.Temp_CurrentUIwidget != null)
        {
            yield break;
        }
        
        lastTime = Time.time;
        
        Log.G("UIwidgetTryGet 开始获取控件:{0}", m_click_region);
        
		// 每帧 都 更新 Temp_CurrentUIwidget 以获取 最新状态
        while (GuideMgr.Instance.Temp_CurrentUIwidget == null && Time.time - lastTime < 6f)
        {
            // Yields first, so the first lookup happens on the next frame; the loop keeps retrying
            // each frame until the widget exists or 6 seconds pass.
            yield return 0;
            GuideMgr.Instance.Temp_CurrentUIwidget = GetWidget(m_click_region, false);
        }
        if (GuideMgr.Instance.Temp_CurrentUIwidget == null)
        {
            Log.W(vn + "：未找到控件：" + m_click_region);
            Log.G(vn + "：未找到控件：" + m_click_region);
        }

		// These checks come after the wait because the guide can be closed or cancelled while
		// polling; either case abandons the step without touching any widget.
		if (!GuideMgr.ISOpenGuide)	// 指引 关闭
		{
			yield break;
		}

        //引导已经被强制取消,中断此次引导
        if (!GuideMgr.Instance.IsGuideing)
        {
            yield break;
        }
        
        if (GuideMgr.Instance.Temp_CurrentUIwidget == null)
        {
            // With no widget, the skip_id column decides: empty or "0" stops the guide, and a
            // negative value also stops it. A positive value, e.g. "305", saves step 305 and then
            // opens step 305.
            string sid = ConfigMgr.Instance.getTable("player_guide")[vn.ToString()]["skip_id"];
            if (string.IsNullOrEmpty(sid) || sid == "0")
            {
                //强制取消
                GuideMgr.Instance.StopGuilde(false);
                yield break;
            }

            int skip_id = int.Parse(sid);
            if (skip_id > 0)
            {
                //保存引导步骤
                GuideMgr.Instance.Send_SaveGuideStep_Request(skip_id);

                Log.W("UIwidgetTryGet()    Temp_CurrentUIwidget == null  CurrentGuideID=============================" + vn);
                Log.G("UIwidgetTryGet 开启新的引导,{0}", skip_id);
                GuideMgr.Instance.OpenRechange(skip_id, GuideMgr.condition_type.GuideComplete);
            }
            else
            {
                //强制取消
                GuideMgr.Instance.StopGuilde(false);
            }
        }
        else
        {

            Log.W("!!!!!!!!!!!!!!!!!AAAAAAAAAAAAAAAAAAAAAAAAAA:" + vn);
            Log.W("!!!!UIwidgetTryGet()    Temp_CurrentUIwidget != null === "
                                + GuideMgr.Instance.Temp_CurrentUIwidget
                                + "\tCurrentGuideID=============================" + vn);
            Log.G("UIwidgetTryGet()    Temp_CurrentUIwidget != null === "
                                + GuideMgr.Instance.Temp_CurrentUIwidget.name
                                + "\tCurrentGuideID=============================" + vn);

            // click_type 8 measures the highlight offset from the clicked widget itself at the
            // origin. Paths in the building list measure from the item's spr_Pic child at its
            // local position; other steps keep the offset passed in.
            int click_type = int.Parse(ConfigMgr.Instance.getTable("player_guide")[vn.ToString()]["click_type"]);
            string position_offsets_obj = string.Empty;
            if (click_type == 8)
            {
                position_offsets_obj = m_click_region;
            }
            else if (m_click_region.StartsWith("UIBuildingList/Mid/ListPanel/ItemGrid/"))
            {
                position_offsets_obj = m_click_region + "/spr_Pic";
            }

            if (position_offsets_obj.Length > 0)
            { 
                Transform temp_widget = GetWidget(position_offsets_obj, true);
                if (temp_widget != null)
                {
                    UIWidget wid = temp_widget.GetComponent<UIWidget>();
                    if (wid)
                    {
                        Vector3 temp_v3 = click_type == 8 ? Vector3.zero : temp_widget.localPosition;
                        // NGUI pivots are ordered in rows of three (left, center, right), so pivot
                        // modulo 3 gives the horizontal anchor. The offset moves the box to the
                        // widget's horizontal center; for example a left pivot at x 20 with width
                        // 100 gives 20 + 50 = 70.
                        if ((int)wid.pivot % 3 == 0)
                        {
                            m_offsets = (int)temp_v3.x + wid.width / 2;
                        }
                        else if ((int)wid.pivot % 3 == 1)
                        {
                            m_offsets = (int)temp_v3.x;
                        }
                        else
                        {
                            m_offsets = (int)temp_v3.x - wid.width / 2;
                        }
                    }
                }

            }


			/// 先判断 是否 处于 Skips 中，需要先取消对某些 panel 的 Raycaster Collider 

            if (GuideConstants.Skips.Contains(vn))
            {
                // Skips steps leave the widget in its own hierarchy and keep events on the main UI
                // camera. GuideRoot is hidden and the city mask shown instead, and the collider is
                // enlarged unless click_type is 7.
                GuideMgr.Instance.CurrentUIwidget = GuideMgr.Instance.Temp_CurrentUIwidget;
                SetHighBox(true, HighBoxWidth, HighBoxHeight, m_offsets);
                GuideMgr.Instance.CurrentUIwidget.collider.enabled = true;//#project 【完美激活】

                if (click_type != 7)
                {
                    GuideMgr.Instance.LargerCollider(GuideMgr.Instance.CurrentUIwidget);//#project 【放大-碰撞层级】
                }

                // Recorded although the widget is not moved, so CompleteGuide's reparent puts it
                // back on the same parent.
                GuideMgr.Instance.CurrentUIwidgetParent = GuideMgr.Instance.CurrentUIwidget.transform.parent;

				// Q: uimgr 设置 UICamera 于 此，是因为当 mask 渲染处于最前面时 ，uiroot 下所有 control 均为Camera.main.layermask = Guide

                Log.G("UIwidgetTryGet GuideConstants.Skips.Contains(CurrentGuideID) 设置摄像机为:MainUICamera");
                UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);

                Log.W("UIwidgetTryGet() EventCamera.MainUICamera true");
                IsShowSprite_mask(false);

                GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
                GuideMgr.Instance.GuideCityMask.SetActive(true);
            }
            else
            {

                // Normal path: the widget is lifted under GuideRoot and drawn on the Guide layer
                // above the mask, with events taken from the front-most UI camera.
                GuideMgr.Instance.CurrentUIwidget = GuideMgr.Instance.Temp_CurrentUIwidget;
                SetHighBox(true, HighBoxWidth, HighBoxHeight, m_offsets);
                // The collider is enabled only if one exists; the Skips branch enables it without
                // this check.
                if (GuideMgr.Instance.CurrentUIwidget.transform.collider)
                {
                    GuideMgr.Instance.CurrentUIwidget.transform.collider.enabled = true;
                }

                GuideMgr.Instance.CurrentUIwidgetParent = GuideMgr.Instance.CurrentUIwidget.transform.parent;
                GuideMgr.Instance.CurrentUIwidget.transform.parent = GuideMgr.Instance.GuideRoot;
                GuideMgr.Instance.CurrentUIwidget.gameObject.SetLayer((int) ELayer.Guide);

                Log.G("UIwidgetTryGet 设置摄像机为:MostFrontUICamera");
                UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);

                IsShowSprite_mask(true);
            }

            // Step 620 listens on the main_bg child instead of the widget root; CompleteGuide
            // removes the handler from the same child.
            if (GuideMgr.Instance.CurrentGuideID == 620)    //伙伴 的 城市功能 得到 cell 的 bg  后 添加事件
            {

                AddCurrentUIEvent(GuideMgr.Instance.CurrentUIwidget.FindChild("main_bg").gameObject);
            }
            else
            {
                AddCurrentUIEvent(GuideMgr.Instance.CurrentUIwidget.gameObject);
            }
            m_offsets = 0;
            // Runs after reparenting and the layer change so the widget redraws in its new place.
            UpdateCurrentUIwidgetShow();
        }
    }

    /// <summary>
    /// Scales the BoxCollider's x and y by 100 and sets z to 0; DisposeCurrentUIEvent divides x and
    /// y back by 100. For example (2,1,1) becomes (200,100,0) and then (2,1,0). The handler is
    /// removed before it is added, so repeated calls on one object leave a single subscription.
    /// </summary>
    protected virtual void AddCurrentUIEvent(GameObject CurrentClic)
    {
        BoxCollider boxCollider = CurrentClic.GetComponent<BoxCollider>();
        if (boxCollider)
        {
            Vector3 size;
            size = new Vector3(boxCollider.size.x * 100, boxCollider.size.y * 100, 0);
            boxCollider.size = size;
        }

        Log.W("#########注册引导按钮事件");
        UIEventListener.Get(CurrentClic).onClick -= GuideMgr.Instance.CurrentEventUIFunc;
        UIEventListener.Get(CurrentClic).onClick += GuideMgr.Instance.CurrentEventUIFunc;
    }

    //获取控件
    protected virtual Transform GetWidget(string path, bool useBase = true)
    {

        // Step 2113 searches each card cell under Grid_All, trying children item0 to item2 for the
        // path, and returns the first match or null.
        if (vn == 2113)     // 卡牌升级 特殊处理，因为cell 为 2 个碰撞节点
        {
            Transform chouka_UI = GuideMgr.Instance.Root.FindChild("UIMagicCards/CardGrid/CardPanel/Grid_All");
            if (chouka_UI)
            {
                int childCount = chouka_UI.childCount;

                for (int j = 0; j < childCount; j++)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        Transform widget = chouka_UI.GetChild(j).FindChild(string.Format("item{0}/{1}", i, path));
                        if (widget)
                        {
                            return widget;
                        }
                    }  
                }
            }
                
            return null;
        }

        // Path syntax: any leading "../" prefixes switch the root to Root's parent, and "name{N}"
        // finds name and then its Nth child. Only one digit is read, and the path resumes three
        // characters after the brace. For example "Grid{1}" returns Grid's child 1, while an empty
        // path still at Root returns null.
        Transform tempRootTransform = GuideMgr.Instance.Root;

        // Each prefix sets the root to Root.parent itself, so several "../" prefixes reach no
        // further than one level up.
        while (path.StartsWith(@"../"))
        {
            tempRootTransform = GuideMgr.Instance.Root.parent;
            path = path.Substring(3);
        }

        int indexOf = path.IndexOf('{');

        int count = 0;
        while (indexOf > -1)
        {
            string parent = path.Substring(0, indexOf);
            count = int.Parse(path[indexOf + 1].ToString());
            path = path.Substring(indexOf + 3);

            tempRootTransform = tempRootTransform.FindChild(parent);
            if (!tempRootTransform)
            {
                return null;
            }
            // An index past the child count returns null rather than throwing in GetChild.
            if (count >= tempRootTransform.childCount)
            {
                return null;
            }
            tempRootTransform = tempRootTransform.GetChild(count);
            if (!tempRootTransform)
            {
                return null;
            }

            indexOf = path.IndexOf('{');
        }
        if (string.IsNullOrEmpty(path))
        {
            if (tempRootTransform == GuideMgr.Instance.Root)
            {
                return null;
            }
            return tempRootTransform;
        }
        return tempRootTransform.FindChild(path);
    }

    //设置箭头方向
    protected virtual void SetArrowDirect() { 
        // Reads arrow_direction for the step and shows the arrow "Sprite" child of the highlight
        // copy, enabling the copy's own sprite. The arrow's depth is set one above the box.
        // Direction 0 mirrors the arrow by negating its x scale and the x of its tween endpoints,
        // so the bounce animation also runs to the left.
        int arrow_direction = int.Parse(ConfigMgr.Instance.getTable("player_guide")[vn.ToString()]["arrow_direction"]);
        Transform sprite = GuideMgr.Instance.HighBoxCopy.transform.FindChild("Sprite");

        UISprite up_sprite = sprite.GetComponent<UISprite>();
        if (up_sprite)
        {
            up_sprite.MakePixelPerfect();
        }
        
        sprite.gameObject.SetActive(true);
        sprite.parent.GetComponent<UISprite>().enabled = true;

#region   箭头深度显示位置优先级

        sprite.GetComponent<UIWidget>().depth = GuideMgr.Instance.HighBoxCopy.GetComponent<UIWidget>().depth + 1;
#endregion


        //左向，镜像翻转
        if (arrow_direction == 0)
        {
            Vector3 tempLocalScale = sprite.transform.localScale;
            tempLocalScale.x = tempLocalScale.x * -1;
            sprite.transform.localScale = tempLocalScale;

            Vector3 tempFrom = sprite.GetComponent<TweenPosition>().from;
            tempFrom.x = tempFrom.x * -1;
            sprite.GetComponent<TweenPosition>().from = tempFrom;

            Vector3 tempTo = sprite.GetComponent<TweenPosition>().to;
            tempTo.x = tempTo.x * -1;
            sprite.GetComponent<TweenPosition>().to = tempTo; 
        }

    }

    //设置高亮框
    protected void SetHighBox(bool Show, int width = 40, int height = 40, int offsets = 0)
    {
        // Show mode instantiates the highlight copy once, parents it to CurrentUIwidget (which
        // must be set), shifts it by offsets on x and sizes it at the given size plus fillupValue.
        // Scale is 4 for UIMagicPlay/myCard paths, 3 for step 2113 and 1 otherwise. Hide mode
        // moves the copy back under GuideRoot at the origin and deactivates it.
        if (Show)
        {
            if (GuideMgr.Instance.HighBoxCopy == null)
            {
                GuideMgr.Instance.HighBoxCopy = UnityEngine.Object.Instantiate(GuideMgr.Instance.HighBox) as GameObject;
            }
            Log.G("SetHighBox CurrentUIWidget==null?{0}", GuideMgr.Instance.CurrentUIwidget == null);
            Log.G("SetHighBox HighBoxCopy==null?{0}", GuideMgr.Instance.HighBoxCopy == null);
            Log.G("SetHighBox HighBoxCopy.GetComponent<UIWidget>()==null?{0}", GuideMgr.Instance.HighBoxCopy.GetComponent<UIWidget>() == null);
            GuideMgr.Instance.HighBoxCopy.name = "HighBox";
            GuideMgr.Instance.HighBoxCopy.transform.parent = GuideMgr.Instance.CurrentUIwidget.transform;
            GuideMgr.Instance.HighBoxCopy.transform.localPosition = new Vector3(offsets, 0, 0);
            int scale = 1;

            if (m_click_region.StartsWith("UIMagicPlay/myCard")) 
            {
                scale = 4;
            }
            else if (vn == 2113)    // 点击展开卡牌升级详情
            {
                scale = 3;
            }

            GuideMgr.Instance.HighBoxCopy.transform.localScale = Vector3.one * scale;
            GuideMgr.Instance.HighBoxCopy.transform.localRotation = Quaternion.identity;
            GuideMgr.Instance.HighBoxCopy.SetActive(Show);
            GuideMgr.Instance.HighBoxCopy.GetComponent<UIWidget>().width = width + fillupValue;
            GuideMgr.Instance.HighBoxCopy.GetComponent<UIWidget>().height = height + fillupValue;
            
            Transform sprite = GuideMgr.Instance.HighBoxCopy.transform.FindChild("Sprite");
            Transform sprite2 = GuideMgr.Instance.HighBoxCopy.transform.FindChild("Sprite2");
            
            // Both arrow sprites are hidden first; SetArrowDirect then turns "Sprite" back on, so
            // only the first arrow ends up shown.
            if (sprite)
            {
                sprite.gameObject.SetActive(false);
            }
            if (sprite2)
            {
                sprite2.gameObject.SetActive(false);
            }
            SetArrowDirect();
        }
        else
        {
            if ((GuideMgr.Instance.HighBoxCopy != null))
            {
                GuideMgr.Instance.HighBoxCopy.transform.parent = GuideMgr.Instance.GuideRoot.transform;
                GuideMgr.Instance.HighBoxCopy.transform.localPosition = Vector3.zero;
                int scale = 1;
                if (m_click_region.StartsWith("UIMagicPlay/myCard")) { scale = 4; }
                else if (vn == 2113)    // 点击展开卡牌升级详情
                {
                    scale = 3;
                }
                GuideMgr.Instance.HighBoxCopy.transform.localScale = Vector3.one * scale;
                GuideMgr.Instance.HighBoxCopy.SetActive(Show);
            }
            
            Transform sprite = GuideMgr.Instance.HighBoxCopy.transform.FindChild("Sprite");
            Transform sprite2 = GuideMgr.Instance.HighBoxCopy.transform.FindChild("Sprite2");
            
            if (sprite)
            {
                sprite.gameObject.SetActive(false);
            }
            if (sprite2)
            {
                sprite2.gameObject.SetActive(false);
            }
            SetArrowDirect();
        }
        m_offsets = 0;
    }

    //更新UI状态，当前控件隐藏显示，解决BUG
    protected void UpdateCurrentUIwidgetShow()
    {
        // Ends in the widget's original activeSelf state; the off/on cycle in between makes its
        // components run their disable and enable callbacks.
        bool bo = GuideMgr.Instance.CurrentUIwidget.gameObject.activeSelf;
        GuideMgr.Instance.CurrentUIwidget.gameObject.SetActive(false);
        GuideMgr.Instance.CurrentUIwidget.gameObject.SetActive(true);
        GuideMgr.Instance.CurrentUIwidget.gameObject.SetActive(bo);
    }

    //引导遮罩
    protected void IsShowSprite_mask(bool bo)
    {
        // The mask alpha is normally 1; for the training button it is 100/255, about 0.39. Step
        // 2114 shifts the mask 100 units up.
        Sprite_mask.SetActive(bo);
        if (bo)
        {
            string value = null;
           if (m_click_region == "UITraining/Mid/Training/ResInfo/Btn_Train")
           {
               value = "100";
           }
            UISprite sprite = Sprite_mask.GetComponent<UISprite>();
            if (string.IsNullOrEmpty(value))
            {
                sprite.color = sprite.color.SetAlpha(1);
            }
            else
            {
                sprite.color = sprite.color.SetAlpha(int.Parse(value) / 255f);
            }

            if (vn == 2114)
            {
                Sprite_mask.transform.localPosition = new Vector3(0, 100, 0);
            }
            else
            {
                Sprite_mask.transform.localPosition = Vector3.zero;
            }
        }

    }

    //还原按钮事件
    protected virtual void DisposeCurrentUIEvent(GameObject CurrentClic)
    {
        // Undoes AddCurrentUIEvent on the same object: shrinks the collider by the same factor of
        // 100 and removes the guide click handler.
        BoxCollider boxCollider = CurrentClic.GetComponent<BoxCollider>();
        if (boxCollider)
        {
            Vector3 size;
            size = new Vector3(boxCollider.size.x / 100, boxCollider.size.y / 100, 0);
            boxCollider.size = size;
        }
        UIEventListener.Get(CurrentClic).onClick -= GuideMgr.Instance.CurrentEventUIFunc;
    }

    #region 引导_UIwidget_接口函数
    //开始UIwidget引导入口
    public override void StartGuide()
    {
        // Removing before adding keeps a single UpdateBtnPositionY subscription even when
        // StartGuide runs again. highlight_size must hold two integers separated by "|", read as
        // width then height.
        EventSysteam.OnUpdateBtnPositionY -= UpdateBtnPositionY;
        EventSysteam.OnUpdateBtnPositionY += UpdateBtnPositionY;
        Log.G("OpenGuide 引导类型为：UI控件：{0}", vn);
        string click_region = ConfigMgr.Instance.getTable("player_guide")[vn.ToString()]["click_region"];
        string highlight_size = ConfigMgr.Instance.getTable("player_guide")[vn.ToString()]["highlight_size"];
        string[] highlight_size_strs = SplitStr(highlight_size, '|');
        int width = int.Parse(highlight_size_strs[0]);
        int height = int.Parse(highlight_size_strs[1]);
        int offsets = 0;
        StartUIwidgetGuide(click_region, width, height, offsets);
    }

    //结束引导入口
    public override void CompleteGuide()
    {
        // Skips steps hide both guide masks and shrink the collider again unless click_type is 7,
        // matching how the coroutine enlarged it.
        EventSysteam.OnUpdateBtnPositionY -= UpdateBtnPositionY;

        if (GuideConstants.Skips.Contains(vn))
        {
            GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
            GuideMgr.Instance.GuideCityMask.SetActive(false);
            //关闭关闭【大小碰撞层级】
            int click_type = int.Parse(ConfigMgr.Instance.getTable("player_guide")[vn.ToString()]["click_type"]);
            if (click_type != 7)
            {
                GuideMgr.Instance.SmallerCollider(GuideMgr.Instance.CurrentUIwidget);
            }
        }
        
        Log.G("CompleteRechange 点击类型为:UI控件");
        
        // A widget with no saved parent is destroyed instead of being restored, and the reference
        // is cleared so the restore block below is skipped.
        if (GuideMgr.Instance.CurrentUIwidgetParent == null && GuideMgr.Instance.CurrentUIwidget)
        {
            Log.G("CompleteRechange 父节点为空，直接销毁当前控件");
            if (GuideMgr.Instance.CurrentUIwidget)
            {
                UnityEngine.Object.Destroy(GuideMgr.Instance.CurrentUIwidget.gameObject);
            }

            GuideMgr.Instance.CurrentUIwidget = null;

        }
        if (GuideMgr.Instance.CurrentUIwidget)
        {
            Log.G("将当前控件还原到之前的父节点上");
            // World position is saved and reapplied around the reparent so the widget stays where
            // it was drawn, then it returns to the UI layer.
            Vector3 pos = GuideMgr.Instance.CurrentUIwidget.position;
            GuideMgr.Instance.CurrentUIwidget.parent = GuideMgr.Instance.CurrentUIwidgetParent;
            GuideMgr.Instance.CurrentUIwidget.position = pos;
            GuideMgr.Instance.CurrentUIwidget.gameObject.SetLayer((int) ELayer.UI);

            UpdateCurrentUIwidgetShow();
            IsShowSprite_mask(false);
            // The mask and highlight are hidden here, and steps 480 and 540 also close a UI page.
            SetHighBox(false, fillupValue, fillupValue, 0);

            if (vn == 480)
                UIMgr.Instance.Close(EUIPage.UI_Use_Item_Response);

            if (vn == 540)
                UIMgr.Instance.Close(EUIPage.UI_Empty);

            if (GuideMgr.Instance.CurrentGuideID == 620)    //伙伴 的 城市功能 得到 cell 的 bg  后 添加事件
            {
                DisposeCurrentUIEvent(GuideMgr.Instance.CurrentUIwidget.FindChild("main_bg").gameObject);
            }
            else
            {
                DisposeCurrentUIEvent(GuideMgr.Instance.CurrentUIwidget.gameObject);
            }

            // Clearing both references lets the next step's coroutine search afresh instead of
            // exiting at its first check.
            GuideMgr.Instance.Temp_CurrentUIwidget = null;
            GuideMgr.Instance.CurrentUIwidget = null;
        }
        else
        {
            Log.W("_guiderId:{0}", vn);
            Log.G("CompleteRechange 当前控件竟然为空？");
        }
    }

    #endregion


    //只刷新XY Y
    private void UpdateBtnPositionY() 
    {
        // Sets the widget's world y to its saved parent's y, keeping x and z. This runs on
        // OnUpdateBtnPositionY while subscribed, between StartGuide and CompleteGuide, and only
        // when both the widget and its parent exist.
        if (GuideMgr.Instance.CurrentUIwidget && GuideMgr.Instance.CurrentUIwidgetParent)
        {
            Vector3 oldPos = GuideMgr.Instance.CurrentUIwidget.transform.position;
            GuideMgr.Instance.CurrentUIwidget.transform.position =
                new Vector3(oldPos.x, GuideMgr.Instance.CurrentUIwidgetParent.position.y, oldPos.z);
        }
    }
}
