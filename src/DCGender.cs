/// <summary>
/// Gender values, with zero reserved for unknown, then male and female.
/// </summary>
public enum DCGender
{
    DC_UNKNOWN = 0,
    DC_MALE = 1,
    DC_FEMALE = 2,
}
