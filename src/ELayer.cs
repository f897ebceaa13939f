/// <summary>
/// Layers of the UI: 5 is Unity's UI layer, 9 the layer a guided widget is moved to so that it
/// shows above the guide mask (GuideDramaMgr uses the same numbers).
/// </summary>
public enum ELayer
{
    UI = 5,
    Guide = 9,
}
