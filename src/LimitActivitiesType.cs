/// <summary>
/// Payload of EventQUe_UpActivity: how the list of limited activities changed.
/// </summary>
public enum LimitActivitiesType
{
    AddActivite = 1,
    DeleteActivite,
    ChangeScore,
}
