/// <summary>
/// Where an explain tip opens from its anchor: bottom to top, left-top to right-bottom, left-bottom
/// to right-top.
/// </summary>
public enum TipDirection
{
    Bottom2Top,
    Lt2Rb,
    Lb2Rt,
}
