/*
 * Shows a castle's relic population output. A polling timer keeps the collectable population and
 * the collect button in step with the castle info, and the button asks the relic data manager for
 * the award.
 */
using UnityEngine;

public class RelicDetailPopulationOutput
{
    private readonly Transform _trans;
    private readonly UserCastleInfo _cinfo;
    public RelicDetailPopulationOutput(Transform prefab, Transform parent)
    {
        _trans = Object.Instantiate(prefab) as Transform;
        // When cloning fails, _trans and _cinfo stay null.
        if (_trans == null)
        {
            Log.ETag("relic", "函数名:CreateGoldOutput,预制克隆失败");
            return;
        }
        _trans.SetParent(parent, false);
        _cinfo = DataMgr.Instance.GetCurCastleInfo();
        
    }

    /// <summary>
    /// There is no null check on _trans here, so Init needs a successful clone.
    /// </summary>
    public void Init()
    {
        _trans.Find("Lbl_name").GetComponent<UILabel>().text = I18N.T("relic_22");
        _trans.Find("Black/Label").GetComponent<UILabel>().text = I18N.T("relic_23");
        _trans.Find("Btn/Lbl_info").GetComponent<UILabel>().text = I18N.T("relic_25");
        UpOutputPopulation();

        var getGold = _trans.Find("Btn").GetComponent<UIButton>();
        var outputLabel = _trans.Find("Lbl_2").GetComponent<UILabel>();
        // Each call rereads Res_OutputPopulation.CurrentNum. The callback returns false once the
        // label has been destroyed.
        TimerMgr.Instance.AddTimer(() =>
            {
                if (!outputLabel)
                    return false;
                var awardGold = _cinfo.Res_OutputPopulation.CurrentNum;
                // The button is enabled only for at least one unit; 0 disables it.
                getGold.isEnabled = awardGold >= 1;
                outputLabel.text = string.Format(I18N.T("relic_24"), awardGold);
                return true;
            }, 0, 1, 0);
        getGold.onClick.Add(new EventDelegate(() =>
        {
            RelicsDataMgr.Instance.GetRelicAward(DataMgr.CCastleGuid, 11);
        }));
    }

    /// <summary>
    /// Public so callers can refresh the OutputNum line apart from the polling timer.
    /// </summary>
    public void UpOutputPopulation()
    {
        var gold = _trans.Find("Lbl_1").GetComponent<UILabel>();
        gold.text = string.Format(I18N.T("mail_72"), _cinfo.Res_OutputPopulation.OutputNum);
    }
}
