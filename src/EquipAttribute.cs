/// <summary>
/// One equipment attribute, stored as a string key paired with a float value.
/// </summary>
public struct EquipAttribute
{
    public string attriKey;
    public float attriValue;
}
