/// <summary>
/// Eight language types, numbered consecutively from 0 to 7.
/// </summary>
public enum Langue_Type
{
    type_Chinese = 0,
    type_ChinaTaiwan = 1,
    type_ChinaHK = 2,
    type_USA = 3,
    type_Japan = 4,
    type_Korea = 5,
    type_Russia = 6,
    type_Turkey = 7,
}
