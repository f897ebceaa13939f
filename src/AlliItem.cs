/*
 * Item slot whose click raises EventSysteam's touch-item event with its Item_ID and self_count;
 * its UI fields are assigned from outside.
 */
using UnityEngine;

public class AlliItem : MonoBehaviour
{
    public uint Item_ID;
    public int self_count;
    public UISprite m_Icon;
    public UISprite m_Icon_Box;
    public UILabel m_name;
    public UILabel m_NumLable;
    public UISprite Disable;
    public UILabel price;

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = onClickFunc;
    }

    void onClickFunc(GameObject ob)
    {
        EventSysteam.Raises_TouchItem(this.Item_ID, this.self_count);
    }
}
