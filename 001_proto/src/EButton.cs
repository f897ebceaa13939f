/// <summary>
/// The values are sparse (2, 4, 5), so they cannot serve as indexes into a dense array.
/// </summary>
public enum EButton
{
    BtnAlliance = 2,
    BtnMail = 4,
    BtnMore = 5,
}
