using LitJson;

/// <summary>
/// The LitJson mapper with the two calls the code makes that the LitJson package lacks:
/// Serialize (an object to JSON text) and IsJson (whether a text parses as JSON).
/// </summary>
public class JsonMapper : LitJson.JsonMapper
{
    public static string Serialize(object obj)
    {
        return ToJson(obj);
    }

    public static bool IsJson(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        try
        {
            ToObject(text);
            return true;
        }
        catch (JsonException)
        {
            return false;
        }
    }
}
