/// <summary>
/// City lands holding a fixed object; the value is the land id (the wall is land 30).
/// </summary>
public enum ContainObjType
{
    door = 30,
}
