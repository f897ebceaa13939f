/*
 * Sends call-up button clicks out as a global event through EventSysteam, and fills the info and
 * button labels with localized text once the component wakes.
 */
using UnityEngine;
public class BottomPart_1 : MonoBehaviour 
{
    public UIGrid my_Grid;
    public GameObject callupUIButton;
    public UILabel InfoLable;
    public UILabel ButtonLable;

    void Awake()
    {
        UIEventListener.Get(callupUIButton).onClick = callupUIButtonFunc;
        InfoLable.text = I18N.T("army_info_22");
        ButtonLable.text = I18N.T("army_info_23");
    }
    private void callupUIButtonFunc(GameObject ob)
    {
        EventSysteam.Raise_callupUIButtonOnclick();
    }
}
