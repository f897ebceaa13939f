/// <summary>
/// The values are the bottom-button numbers of event 248 (2 alliance, 3 more menu, 4 mail).
/// </summary>
public enum EButton
{
    BtnAlliance = 2,
    BtnMail = 4,
    BtnMore = 3,
}
