/// <summary>
/// Activity kind, the "event_type" column of activity_center.
/// </summary>
public enum eActivitesType
{
    limitActivit = 1,
    worldBoss = 2,
}
