/// <summary>
/// OnlyUse is 0, so a default value means use only.
/// </summary>
public enum SpeedUIDataType
{
    OnlyUse = 0,        // 直接使用 只有加速按钮
    WithBarInfo = 1,    // 使用 有进度条跳到对应位置(建筑、兵营、研究院)
}
