/// <summary>
/// Kind of a wait-complete event for the guide. The lower-case name starts the guide's event id
/// ("resp_…", "trigger_…", "taskclick_…"), so the names must not change.
/// </summary>
public enum BuildCompleteType
{
    Resp,
    Trigger,
    TaskClick,
}
