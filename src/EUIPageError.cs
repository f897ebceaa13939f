/// <summary>
/// Result codes for UI page handling; zero means no error, and each other value names a failure.
/// </summary>
public enum EUIPageError
{
    NO_ERROR = 0,
    UILogic_NO_REGISTERED = 1,
    UILogic_CREATE_FAILED = 2,
    UILogic_HAVE_NOT_OPENED = 3,
}
