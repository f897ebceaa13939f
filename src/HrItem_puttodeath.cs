/*
 * One hero row that the list page clones for heroes in state 4. It exposes labels, a progress bar
 * and two buttons for that page to fill. Awake sets its fixed captions from I18N keys and wires
 * both buttons to its click handlers.
 */
using UnityEngine;

/// <summary>
/// 戴罪立功
/// </summary>

public class HrItem_puttodeath : MonoBehaviour
{
    public GameObject ToRecruitButton;
    public GameObject ResurgenceButton;
    public UILabel LB_heroName;
    public UILabel LB_ByCapturedheroName;
    public UILabel LB_state;
    public UILabel LB_XYZ;
    public UIProgressBar m_ProgressBar;
    public UILabel m_ProgressBarLable;
    public UILabel nameLable;
    public UILabel stateLable;
    public UILabel fulvzheLable;
    public UILabel TimeLable;
    public UILabel buttonLeft_lable;
    public UILabel buttonright_lable;
    void Awake()
    {
        // The handlers are assigned with =, which replaces any listener already set on these
        // buttons.
        UIEventListener.Get(this.ToRecruitButton).onClick = ToRecruitButtonFunc;
        UIEventListener.Get(this.ResurgenceButton).onClick = ResurgenceButtonFunc;
        SetLanguageShow();
    }
    /// <summary>
    /// All six caption labels are used without null checks, so each must be assigned on the prefab.
    /// The captions are set once, in Awake.
    /// </summary>
    private void SetLanguageShow()
    {
        nameLable.text = I18N.T("hero_2");
        stateLable.text = I18N.T("hero_3");
        fulvzheLable.text = I18N.T("hero_7");
        TimeLable.text = I18N.T("hero_10");
        buttonLeft_lable.text = I18N.T("hero_17");
        buttonright_lable.text = I18N.T("hero_18");
    }
    private void ToRecruitButtonFunc(GameObject ob)
    {
    }

    private void ResurgenceButtonFunc(GameObject ob)
    {
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
