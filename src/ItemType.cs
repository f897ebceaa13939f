/// <summary>
/// Speed-up item kinds numbered from zero: building, training and march.
/// </summary>
public enum ItemType
{
    SpeedUp_build = 0,
    SpeedUp_Train   = 1,
    SpeedUp_march   = 2,
}
