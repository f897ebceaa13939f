using LitJson;

/// <summary>
/// The JSON object key test the code calls as JsonData.Contains; the LitJson package names it ContainsKey.
/// </summary>
public static class JsonDataExtends
{
    public static bool Contains(this JsonData data, string key)
    {
        return data.ContainsKey(key);
    }
}
