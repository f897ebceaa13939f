/// <summary>
/// UI layer values spaced 100 apart: bottom, middle and top.
/// </summary>
public enum EUILayer
{
    UI_Bottom   = 100,
    UI_Mid      = 200,
    UI_Top      = 300,
}
