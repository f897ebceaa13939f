/// <summary>
/// No explicit values, so Yun is 0, City 1, KingDom 2 and Alliance 3.
/// </summary>
public enum Scene_Type
{
    Yun,					//用于过渡
    Scene_City,				// 城内
    Scene_KingDom,			// 大地图

	/// <summary>
	/// 联盟城内
	/// </summary>
    Scene_Alliance,
}
