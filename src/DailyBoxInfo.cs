/*
 * Manages one reward box on the liveness progress bar. The constructor finds the box's particle
 * children and takes over its click handler. The box's claimed and claimable state comes from the
 * shared UILiveNessMeditor passed to InitData, using DailyTaskInfo.Type to choose between the
 * daily and cumulative values. Info, Label and InitData must all be set before Update or a click,
 * because both read them. Update places the box along the bar by NeedNum, shows particles only
 * while the box is claimable but unclaimed, and tints claimed boxes black.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class DailyBoxInfo
{
    public Transform Box;
    //粒子系统相关
    private Transform _ps;
    private Transform _psTop;
    private Transform _psBottom;

    public UILabel Label;

    public DailyTaskInfo Info;

    public DailyBoxInfo(Transform box)
    {
        Box = box;
        _ps = Box.FindChild("Particle System");
        _psTop = _ps.FindChild("Particle System3");
        _psBottom = _ps.FindChild("Particle System2");

        // Assigning with = replaces any onClick delegate already on this GameObject's listener.
        UIEventListener.Get(box.gameObject).onClick = ClickBox;
    }

    public bool HasGet
    {
        get
        {
            // Type 1 checks the daily claimed ids; any other type checks the cumulative claimed
            // ids.
            return Info.Type == 1 ? (data.DayRewardList.Contains(Info.Id)) : (data.CumulativeReward.Contains(Info.Id));
        }
    }

    public bool CanGet
    {
        get
        {
            // Reaching NeedNum exactly counts as claimable.
            return Info.Type == 1 ? (data.ActiveValue >= Info.NeedNum) : (data.CumulativeValue >= Info.NeedNum);
        }
    }

    private UILiveNessMeditor data;

    public void InitData(UILiveNessMeditor data)
    {
        this.data = data;
    }

    private void ShowPs()
    {
        // An already active system returns early, so render queues are set only on the change from
        // hidden to shown.
        if (_ps == null || _ps.gameObject.activeSelf)
        {
            return;
        }

        _ps.gameObject.SetActive(true);
        if (_psTop)
        {
            // The top layer gets a higher queue than the bottom layer (4500 vs 3100), so Unity
            // draws it later, on top.
            _psTop.transform.SetMaterialRenderQueue(4500);
        }
        if (_psBottom)
        {
            _psBottom.transform.SetMaterialRenderQueue(3100);
        }
    }

    private void HidePos()
    {
        if (_ps == null)
        {
            return;
        }

        if (_ps.gameObject.activeSelf == false)
        {
            return;
        }
        _ps.gameObject.SetActive(false);
    }

    private void ClickBox(GameObject go)
    {
        // The claimed check runs first, so a box that is both claimed and claimable shows a notice
        // instead of sending another request.
        if (HasGet)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("day_task_tips_2"));
            return;
        }
        if (CanGet)
        {
            //可以领取奖励
            Log.D("LiveNess UILiveNessMeditor.ClickBox 可以领取奖励");
            GameMgr.Instance.LiveNessController.SendGetGiftRequest(Info);
        }
        else
        {
            //还不可以领取奖励，打开一个窗口
            Log.D("LiveNess UILiveNessMeditor.ClickBox 不可以领取奖励,显示宝箱奖励");
            // The popup title shows the value still needed; the award preview is read from
            // "day_task" or "day_task_fund" according to Type.
            SevenDayData.Instance.UserItemTitle = string.Format(I18N.T("day_task_tips_1"), Info.NeedNum);
            var list = GameMgr.Instance.LiveNessController.GetCurActivitAward(Info.Id, Info.Type == 1 ? "day_task" : "day_task_fund");
            UIMgr.Instance.Open(EUIPage.UI_Use_Item_Response, list);
        }
    }

    public void Update(float orgin, float width, int min, int max, float y)
    {
        // The offset is proportional to NeedNum within min..max, so max must differ from min.
        // Example: width 400, min 0, max 100, NeedNum 25 gives p = 400*25/100 = 100.
        float p = width * (Info.NeedNum - min) / (max - min);
        Box.localPosition = new Vector3(orgin + p, y, 0);
        Label.text = Info.NeedNum.ToString();

        if (CanGet && !HasGet)
        {
            ShowPs();
        }
        else
        {
            HidePos();
        }
        if (HasGet)
        {
            Box.GetComponent<UIButton>().defaultColor = Color.black;
        }
        else
        {
            Box.GetComponent<UIButton>().defaultColor = Color.white;
        }
    }
}
