/// <summary>
/// Values 1 to 6 are contiguous, so 0 is not a type.
/// </summary>
public enum MaterialType
{
	//资源
	res = 1,
    //物品
    item = 2,
    //材料
    material = 3,
    //装备
    equip = 4,
    //纹章
    glyph = 5,
    //宝石
    gem = 6,
}
