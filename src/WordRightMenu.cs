/// <summary>
/// Plain data rows that mDropDownList turns into alliance and public member list items.
/// </summary>
public class AlliMemberInfo
{
    public int ID;
    public string Name;
    public int Strong;
}

public class PubMemberInfo
{
    public int ID;
    public string Name;
    public int StrNum;
    public int KillNum;
    public string Pic;
    public string[] Note;
}
