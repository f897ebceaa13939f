/// <summary>
/// Three collection categories numbered from zero: favourite, friend and enemy.
/// </summary>
public enum CollectType
{
    Favourite = 0, //收藏
    Friend = 1,
    Enemy = 2,
}
