/// <summary>
/// LimitActivitiesInfo.activities_tate: 0 the activity has ended (the pages close on 0).
/// </summary>
public enum LimitActivitiesSate
{
    End = 0,
    Mission = 1,
    Activity = 2,
}
