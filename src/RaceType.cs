/// <summary>
/// none is 0; the three races are 1 to 3.
/// </summary>
public enum RaceType
{
    none = 0,
    Tukhante = 1,//招募兵力- 基础- 提升效果
    Naromia = 2,//建造速度 - 基础 - 提升效果
    Cealti = 3, //培养速度 - 基础 - 提升效果
}
