using UnityEngine;

/// <summary>
/// One army type row: its id and count, plus a slider and an input for choosing how many to send.
/// </summary>
public class Slider_Item : MonoBehaviour
{
    //数据
    public int ArmyID;//类型id
    public int ArmyNum;//数量
    //显示
    public UISprite Icon;//头像
    public UILabel ArmyTypeName;//士兵兵种名
    public UISlider m_Slider;
    public UIInput m_Input;
    public int CurSelectCount;
    public int CurMaxValue;
    // Use this for initialization
    void Awake()
    {
        
    }
}
