using UnityEngine;

/// <summary>
/// Equipment sub-panel of the hero detail page. Its back button hides the panel through
/// EventSysteam.NotifySecondUI, which the page answers by parking it off screen.
/// </summary>
public class HeroChangeEquip : MonoBehaviour
{
    public GameObject BackButton;

    void Awake()
    {
        UIEventListener.Get(BackButton).onClick = BackButtonFunc;
    }

    void BackButtonFunc(GameObject go)
    {
        EventSysteam.RaiseNotifySecondUI(gameObject, false);
    }
}
