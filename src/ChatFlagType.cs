/// <summary>
/// Explicit values start at 1, so a default-initialised field holds 0, which matches no flag here.
/// </summary>
public enum ChatFlagType
{
    SharePosition   = 1,    //分享坐标
    WarCommunique   = 2,    //战报
    Copy            = 3,    //复制
    None            = 4,    //无
    ShareAlliance   = 5,    //分享邮件(联盟)
    ShareMass       = 6,     //分享集合
    CurrentLocation = SharePosition,    //没有flagType的坐标分享
}
