/// <summary>
/// Front is 1000, well above the EUILayer values of 100 to 300.
/// </summary>
public enum EUIContainer
{
    UI_Root     = 0,//主界面
    UI_Front    = 1000,//顶部在最前的界面
}
