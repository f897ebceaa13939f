/*
 * Scrolls one announcement across the top panel a set number of times. fillContent places the
 * label half a panel width right of center, and afterFillContent starts the first pass. OnComplete
 * either closes the page, which lets MarginMgr's Update open the next entry, or hides the
 * background and replays after the interval.
 */
using System.Collections;
using DG.Tweening;
using proto.new_message;
using UnityEngine;

public class UISystemMargin : UIBase
{
    private s2c_system_announcement_ntf _data;
    private UILabel _content;

    private float _width;
    private float _screenWidth;
    private float _speed;
    private Tweener _tweener;
    private Transform _bg;

    private int curCount = 0;

    private readonly string UIAssetName = "System_Margin";

    public override void ClickReturnBack()
    {
    }

    protected override void addEventListener()
    {
    }


    protected override void fillContent()
    {
        _data = m_Data as s2c_system_announcement_ntf;
        _bg = getChild("TopBg");
        _content = getElement<UILabel>("TopBg/lbl_Title");
        _content.text = _data.content;
        _width = _content.width;
        _screenWidth = _bg.parent.GetComponent<UIPanel>().width;
        _content.transform.localPosition = new Vector3(_screenWidth / 2, 0, 0);

        curCount = 0;
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
    }

    protected override void afterFillContent()
    {
        PlayAnimation();
    }


    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }


    private void PlayAnimation()
    {
        _bg.gameObject.SetActive(true);
        // The label travels one panel width plus its own width, so it fully leaves on the left.
        var targetX = _content.transform.localPosition.x - (_screenWidth + _width);
        float speedFator = (_screenWidth + _width) / _screenWidth;
        // speed is milliseconds per panel width, scaled for the extra distance. For example, a
        // 1280 panel, a 640 label and speed 10000 give factor 1.5 and a 15 s pass.
        var time = _data.speed * speedFator / 1000f;
        _tweener = _content.transform.DOLocalMoveX(targetX, time);
        _tweener.SetEase(Ease.Linear);
        _tweener.OnComplete(OnComplete);
    }

    private void OnComplete()
    {
        curCount++;
        // times counts full passes. A value of 0 or 1 still plays exactly one pass.
        if (curCount >= _data.times)
        {
            Close();
            MarginMgr.Instance.Pop();
        }
        else
        {
            _content.transform.localPosition = new Vector3(_screenWidth / 2, 0, 0);
            _bg.gameObject.SetActive(false);
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        // interval is in milliseconds. The background stays hidden during the wait, and
        // PlayAnimation shows it again.
        yield return new WaitForSeconds(_data.interval / 1000f);
        PlayAnimation();
        yield break;
    }
}
