/// <summary>
/// Reward item categories numbered 1–4: user attribute, city attribute, item and word.
/// </summary>
public enum RewardItemType
{
    UserAttr = 1,
	CityAttr = 2,
	Item = 3,
	Word = 4,
}
