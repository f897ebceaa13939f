/// <summary>
/// Private mail subtype with a single value, numbered 1.
/// </summary>
public enum SubMailTypePrivate
{
    privatetype = 1,
}
