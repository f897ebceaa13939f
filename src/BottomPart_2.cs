using proto.new_message;
using UnityEngine;

/// <summary>
/// Panel that starts a call-up. Its button collider is switched back on every time it wakes.
/// </summary>
public class BottomPart_2 : MonoBehaviour 
{
    public UIGrid my_Grid;
    public GameObject StartCallUpButton;
    public UILabel NumShow;
    public UILabel MaxNumShow;
    public UILabel zhengzhaoLable;

	// Use this for initialization
    void Awake()
    {
        // Awake turns the collider back on, in case the button was disabled before.
        StartCallUpButton.collider.enabled = true;
        UIEventListener.Get(StartCallUpButton).onClick = StartCallUpButtonFunc;
        zhengzhaoLable.text = I18N.T("army_info_24");
    }
    private void StartCallUpButtonFunc(GameObject ob)
    {
        // Only raises the event. This panel does nothing else with the click.
        EventSysteam.Raise_Start_callupButtonOnclick();
    }
    // Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
