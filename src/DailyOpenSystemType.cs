/// <summary>
/// What UIMsgActivity.Activity_Sign_Info_request asks for: 2 the sign-in (the daily task's
/// sign-in goes there with 2; 1 is the ranch refresh time).
/// </summary>
public enum DailyOpenSystemType
{
    SignIn = 2,
}
