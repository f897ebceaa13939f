/// <summary>
/// LimitActivitiesInfo.activities_tate as the activity pages read it, with the values of
/// LimitActivitiesSate: close 0 (End), countdown 1 before the start, doing 2 while it runs. none
/// is the pages' state before any activity is read.
/// </summary>
public enum eActivitesState
{
    none = -1,
    close = 0,
    countdown = 1,
    doing = 2,
}
