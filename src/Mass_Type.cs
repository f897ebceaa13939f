/// <summary>
/// Values start at 1, so 0 is not a state.
/// </summary>
public enum Mass_Type
{
    Massing_Already = 1,//已经集结
    Massing_Marching = 2,//集结已经行军
    Massing_Reading = 3,//集结准备中
    Massing_Free = 4,//可以集结
}
