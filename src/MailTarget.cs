/// <summary>
/// Email_User_info.write_type of the compose screen: 1 writes to the whole alliance, 2 to one
/// fixed player.
/// </summary>
public enum MailTarget
{
    Ally = 1,
    Other = 2,
}
