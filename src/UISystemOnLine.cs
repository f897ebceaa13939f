/*
 * Shows the online-time reward chest: a countdown while the box is not ready, then an opened chest
 * the player taps to collect. TickMgr's OnLineTick and OnLineOver events drive the view, and
 * fillContent calls one of them immediately based on left_time. When ready, OnLineOver plays the
 * reveal, and 1.7 s later CloseWindowOpen rebinds the background tap to collect. That tap sets
 * _hasGet, sends the open-box request and starts DelayClose, which flies the icons to the main
 * menu and closes the window. While _hasGet is set, tick handling and repeat taps are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using proto.new_message;
using UnityEngine;
using System;

public class UISystemOnLine : UIBase
{
    private UISprite _icon;
    private UISprite _qua;
    private UILabel _nme;
    private Transform _bg;
    private UILabel _time;
    private UILabel _cnt;
    private TweenScale _ts;
    private TweenPosition _tp;

    private TweenScale _boxTs;
    private TweenPosition _boxTp;
    private Transform _boxClose;
    private Transform _boxOpen;
    private Transform _effectOk;
    private Animator _aniGet;

    private int _t;
    private Dictionary<string, string> _item;
    private uint _id;
    /// <summary>
    /// Limits the icon, quality, name and count setup to the first box id this window sees. Later
    /// id changes do not redraw them.
    /// </summary>
    private bool _hasInit;

    /// <summary>
    /// True from the collect tap until DelayClose finishes. Both tick handlers return early while
    /// it is set.
    /// </summary>
    private bool _hasGet;

    private readonly string UIAssetName = "Online_treasurePOP";

    protected override void addEventListener()
    {
        TickMgr.Instance.OnLineTick += OnLineTick;
        TickMgr.Instance.OnLineOver += OnLineOver;
    }

    public override void ClickReturnBack()
    {
    }

    /// <summary>
    /// Shows the countdown container (the time label's parent) when canGet is false and hides it
    /// when true. For example, canGet false with the container inactive matches activeSelf, so it
    /// is activated. Once collected, it is hidden either way.
    /// </summary>
    private void SetStatus(bool canGet)
    {
        if (_time.transform.parent.gameObject.activeSelf == canGet)
            _time.transform.parent.gameObject.SetActive(!canGet);
        if(_hasGet)
            _time.transform.parent.gameObject.SetActive(false);
    }

    private void OnLineOver()
    {
        if (_hasGet)
        {
            Log.DTag("online", "OnLineOver 已经领取了奖励，不再执行下面的回调代码");
            return;
        }

        // Same one-time item setup as OnLineTick. A CreateItemCount failure is logged so the name
        // and count still fill.
        if (_id != TickMgr.Instance.onLineBox.itemid)
        {
            if (!_hasInit)
            {
                _hasInit = true;
                _id = TickMgr.Instance.onLineBox.itemid;
                _item = ConfigMgr.Instance.getTable("item_bag")[TickMgr.Instance.onLineBox.itemid.ToString()];

                _icon.spriteName = _item["icon"];
                _qua.spriteName = Utils.GetQ(_item["rare"]);
                try
                {
                    Utils.CreateItemCount(_qua, _item, false);
                }
                catch(Exception e)
                {
                    Log.ETag("online", "OnLineTick Excep:{0}", e.StackTrace);
                }
                _nme.text = I18N.T(_item["key_name"]);

                _cnt.text = "x" + TickMgr.Instance.onLineBox.itemcount;
            }
        }
        Log.DTag("online", "OnLineTick 当前宝箱可领取");
        //播放领取动画
        _tp.enabled = true;
        _ts.enabled = true;
        _aniGet.enabled = true;
        //更换背景图，使宝箱看起来可领取
        if (_boxClose.gameObject.activeSelf)
            _boxClose.gameObject.SetActive(false);

        if (!_boxOpen.gameObject.activeSelf)
        {
            _boxOpen.gameObject.SetActive(true);
            // The opened chest's render queue is set 100 above the background's material so it
            // draws over the background.
            _boxOpen.SetMaterialRenderQueue(_bg.GetComponent<UISprite>().material.renderQueue + 100);
        }

        SetStatus(true);

        Log.DTag("online", "OnLineTick等待宝箱动画播放完毕");
        // Invoke finds the method by its string name, so renaming CloseWindowOpen silently breaks
        // this step. Until it runs, the background tap keeps any earlier binding, such as closing
        // from the countdown.
        Invoke("CloseWindowOpen", 1.7f);
    }

    private void CloseWindowOpen()
    {
        Log.DTag("online", "OnLineTick宝箱动画播放完毕");
        // Stops here if _bg no longer exists when the delayed call runs.
        if (!_bg) return;

        UIEventListener.Get(_bg.gameObject).onClick = (go) =>
        {
            if (_hasGet)
            {
                Log.DTag("online", "OnLineTick已经获取奖励，等待奖励获取动画结束中不能再领取");
                return;
            }
            // Set first, so a second tap during the animations does nothing and tick events are
            // ignored.
            _hasGet = true;
            //播放领取动画
            if (_effectOk)
                _effectOk.gameObject.SetActive(true);

            StartCoroutine(DelayClose(0.8f));

            // Sent at tap time, alongside the 0.8 s delay. The reply is handled in
            // OpenBoxInfoResp.
            Utils.ReqOpenBox(BoxType.OnLine, TickMgr.Instance.onLineBox.itemid, OpenBoxInfoResp);
        };
    }

    private void OnLineTick()
    {
        if (_hasGet)
        {
            return;
        }

        if (TickMgr.Instance.onLineBox != null)
        {
            if (_id != TickMgr.Instance.onLineBox.itemid)
            {
                if (!_hasInit)
                {
                    _hasInit = true;
                    _id = TickMgr.Instance.onLineBox.itemid;
                    _item = ConfigMgr.Instance.getTable("item_bag")[TickMgr.Instance.onLineBox.itemid.ToString()];

                    _icon.spriteName = _item["icon"];
                    _qua.spriteName = Utils.GetQ(_item["rare"]);
                    try
                    {
                        Utils.CreateItemCount(_qua, _item, false);
                    }
                    catch (Exception e)
                    {
                        Log.W("OnLineTick Excep:{0}", e.StackTrace);
                    }
                    _nme.text = I18N.T(_item["key_name"]);

                    _cnt.text = "x" + TickMgr.Instance.onLineBox.itemcount;
                }
            }

            // Refreshed from TickMgr on every tick. The shown time always comes from left_time,
            // not from local counting.
            _t = TickMgr.Instance.onLineBox.left_time;


            if (_t > 0)
            {
                SetStatus(false);
                _time.text = UIUsefulTool.FormatTimeStr(_t);
                // During the countdown, tapping the background closes the window.
                UIEventListener.Get(_bg.gameObject).onClick = (go) =>
                {
                    if (!_hasGet)
                    {
                        Close();
                    }
                };
                _t--;

                if (!_boxClose.gameObject.activeSelf)
                    _boxClose.gameObject.SetActive(true);

                if (_boxOpen.gameObject.activeSelf)
                    _boxOpen.gameObject.SetActive(false);
            }
        }
        else
        {
            Log.DTag("online", "UISystemOnLine OnLineTick onLineBox为空");
            UIEventListener.Get(_bg.gameObject).onClick = (go) =>
            {
                if (!_hasGet)
                {
                    Close();
                }
            };
        }
    }

    private IEnumerator DelayClose(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The reward icon flies toward the mission button and the opened chest toward Btn_OnLine2.
        // The chest tween is switched to world space because both endpoints are world positions.
        _icon.gameObject.AddComponent<ReWardShowItem>().Init(_icon.transform.position,
            UIMainMenu.Instance.Btn_Mission.transform.position, false, false);

        _boxTp.worldSpace = true;
        _boxTp.from = _boxTp.transform.position;
        _boxTp.to = UIMainMenu.Instance.Btn_OnLine2.transform.position;

        _boxTs.enabled = true;
        _boxTp.enabled = true;

        // Waits for the flight tweens before closing. _hasGet is cleared only after Close.
        yield return new WaitForSeconds(0.65f);

        Close();
        _hasGet = false;
    }

    protected override void fillContent()
    {
        _icon = getElement<UISprite>("panel/Icon_item");
        _ts = getElement<TweenScale>("panel/Icon_item");
        _tp = getElement<TweenPosition>("panel/Icon_item");
        _qua = getElement<UISprite>("panel/Icon_item/box");
        _nme = getElement<UILabel>("panel/Icon_item/Lbl");
        _cnt = getElement<UILabel>("panel/Icon_item/Lbl2");
        _time = getElement<UILabel>("Time/Lbl_time");
        _bg = getChild("bg");
        _effectOk = getChild("panel/Icon_item/FX_qieren");
        _aniGet = getElement<Animator>("baoxiang/baoxiang01/LingJiangBaoXiang");

        _boxTs = getElement<TweenScale>("baoxiang_open");
        _boxTp = getElement<TweenPosition>("baoxiang_open");

        _boxClose = getChild("baoxiang_close");
        _boxOpen = getChild("baoxiang_open");

        // Calling a handler here fills the view immediately instead of waiting for the first
        // TickMgr event.
        if (TickMgr.Instance.onLineBox.left_time > 0)
        {
            OnLineTick();
        }
        else
        {
            OnLineOver();
        }
    }

    void OpenBoxInfoResp(byte[] msg)
    {
        s2c_Open_Magic_Box_Response resq = Serialize.Gamelogic_Deserialize<s2c_Open_Magic_Box_Response>(msg);
        Log.DTag("online", "OpenBoxInfoResp errorCode={0}", resq.error_code);
        if (resq.error_code == 0)
        {
            Log.DTag("online", "OpenBoxInfoResp item={0}", resq.item);
            var jsonData = JsonMapper.ToObject(resq.item);
            // On error_code 0, the Item field of the first element in the reply's item JSON is
            // sent as an analytics event.
            UmengGameAnalysis.CustomEvent.SendOnLineGift(jsonData[0]["Item"].ToString());
        }

        // Box info is requested again when no box is known or the current box has less than 1 left
        // after opening.
        if (TickMgr.Instance.onLineBox == null || TickMgr.Instance.onLineBox.left_time < 1)
            TickMgr.Instance.ReqBoxInfo(BoxType.OnLine);
    }



    protected override void removeEventListener()
    {
        // Mirrors addEventListener. Without it, TickMgr events would keep calling handlers on this
        // closed window.
        TickMgr.Instance.OnLineTick -= OnLineTick;
        TickMgr.Instance.OnLineOver -= OnLineOver;
    }


    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }
}
