/// <summary>
/// Backed by uint, starting at 1.
/// </summary>
public enum MassOperationType : uint
{
    // 使用道具
    UserItem = 1,

    // 解散集结
    DissolveMass = 2,
}
