/// <summary>
/// Compile-time constants for versions, ids, OK/cancel codes and the level cap, inlined into
/// callers when built, plus the screen reference size and scale as static fields any code may
/// reassign.
/// </summary>
public static class Constants
{
	public const string GameVersion = "0.1.0";
	public const string AssetsVersion = "0.1.0";
	public const string CoreVersion = "0.1.0";
	public const string DataVersion = "0.1.0";
	
	public const string GameId = "111111";
	public const string PlatfromId = "1";
	public const string GameName = "";
	public  const int ID_OK = 1;
	public  const int ID_CANCEL = 0;
	public  const int Max_Level = 21;

    public static float Screen_Weight = 640.0F;
    public static float Screen_Height = 1136.0F;
	public static float Screen_Scale = 1.0F;
}
