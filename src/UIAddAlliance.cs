using UnityEngine;

/// <summary>
/// The main menu's join-an-alliance prompt: a click opens the page for finding or creating an
/// alliance.
/// </summary>
public class UIAddAlliance : MonoBehaviour
{
    void OnClick()
    {
        UIMgr.Instance.Open(EUIPage.UI_AllianceNew);
    }
}
