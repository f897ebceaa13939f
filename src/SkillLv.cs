/// <summary>
/// Highest one-digit skill level, up to which battle reports pad "LV" with two spaces.
/// </summary>
public enum SkillLv
{
    LV = 9,
}
