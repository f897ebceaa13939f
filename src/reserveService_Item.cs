/*
 * Displays one reserve troop entry with NGUI labels, an icon and the Info entry. Start localizes
 * the consume title and wires the Btn_fire child of Line2 to ClickFire. ClickFire opens the firing
 * popup with this item as the argument.
 */
using UnityEngine;

public class reserveService_Item : MonoBehaviour
{
    public UISprite Icon;
    public UILabel ForceTypeName;
    public UILabel DefTypeTitle;
    public UILabel consumeTitle;
    public UILabel CountLable;
    public UILabel consumeShow;
    public UILabel reserveServiceShow;

    public GameObject Line1;
    public GameObject Line2;

    internal proto.new_message.army_num_info Info;

    Transform btnFire;



    void Start ()
    {

        consumeTitle.text = I18N.T("resources_info_3");
        
        // Line2 must have a child named Btn_fire; otherwise btnFire is null and the next line
        // throws.
        btnFire = Line2.transform.FindChild("Btn_fire");
        UIEventListener.Get(btnFire.gameObject).onClick = ClickFire;
    }

    void ClickFire(GameObject go)
    {
        
        UIMgr.Instance.Open(EUIPage.UI_Firing_Troops_POP, this);
    }

	void Update ()
    {
	
	}
}
