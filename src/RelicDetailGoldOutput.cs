/*
 * Shows a castle's relic gold output. A polling timer keeps the collectable amount and the collect
 * button in step with the castle info, and the button asks the relic data manager for the award.
 */
using UnityEngine;

public class RelicDetailGoldOutput
{
    private readonly Transform _trans;
    private readonly UserCastleInfo _cinfo;
    public RelicDetailGoldOutput( Transform prefab, Transform parent)
    {
        _trans = Object.Instantiate(prefab) as Transform;
        // When cloning fails, _trans and _cinfo stay null; Init checks _trans and returns early.
        if (_trans == null)
        {
            Log.ETag("relic", "函数名:CreateGoldOutput,预制克隆失败");
            return;
        }
        _trans.SetParent(parent, false);
        _cinfo = DataMgr.Instance.GetCurCastleInfo();
    }

    public void Init()
    {
        if (_trans == null)
            return;
        _trans.Find("Lbl_name").GetComponent<UILabel>().text = I18N.T("relic_18");
        _trans.Find("Black/Label").GetComponent<UILabel>().text = I18N.T("relic_19");
        _trans.Find("Btn/Lbl_info").GetComponent<UILabel>().text = I18N.T("relic_21");
        UpOutputGold();

        var getGold = _trans.Find("Btn").GetComponent<UIButton>();
        var outputLabel = _trans.Find("Lbl_2").GetComponent<UILabel>();
        // Each call rereads CurrentNum. The callback returns false once the label has been
        // destroyed.
        TimerMgr.Instance.AddTimer(() =>
            {
                if (!outputLabel)
                    return false;
                var awardGold = _cinfo.Res_OutputGold.CurrentNum;
                // Collecting needs at least one unit, so a value of 0 disables the button.
                getGold.isEnabled = awardGold >= 1;
                outputLabel.text = string.Format(I18N.T("relic_20"), awardGold);
                return true;
            }, 0, 1, 0);
        getGold.onClick.Add(new EventDelegate(() =>
            {
                // The castle guid and the fixed value 6 are passed as they stand.
                RelicsDataMgr.Instance.GetRelicAward(DataMgr.CCastleGuid, 6);
            }));
    }

    /// <summary>
    /// Public so callers can refresh the OutputNum line apart from the polling timer.
    /// </summary>
    public void UpOutputGold()
    {
        var gold = _trans.Find("Lbl_1").GetComponent<UILabel>();
        gold.text = string.Format(I18N.T("mail_71"), _cinfo.Res_OutputGold.OutputNum);
        
    }
}
