/// <summary>
/// One result of the alliance war record.
/// </summary>
public class War_Record_Info
{
    /// <summary>
    /// Public mutable fields with no checks; war_type, war_result and war_time stay the raw ints
    /// the caller passed.
    /// </summary>
    public int war_type;
    public string attacker;
    public string attack_tag;
    public string defender;
    public string defend_tag;
    public int war_result;
    public int war_time;
    public int kindom_id;
    public int fight_x;
    public int fight_y;

    /// <summary>
    /// Copies each argument into its field unchanged; x and y land in fight_x and fight_y, next to
    /// kindom_id.
    /// </summary>
    public War_Record_Info(int warType, string attackerName, string attackTag, string defenderName, string defendTag, int warResult, int warTime, int kindomId, int x, int y)
    {
        war_type = warType;
        attacker = attackerName;
        attack_tag = attackTag;
        defender = defenderName;
        defend_tag = defendTag;
        war_result = warResult;
        war_time = warTime;
        kindom_id = kindomId;
        fight_x = x;
        fight_y = y;
    }
}
