/// <summary>
/// No explicit values, so square is 0 and circular is 1.
/// </summary>
public enum HeadShape
{
    square,//矩形
    circular,//圆形
}
