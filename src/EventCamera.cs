/// <summary>
/// Three UI camera slots numbered from zero: most-front, main and extended.
/// </summary>
public enum EventCamera
{
    MostFrontUICamera = 0,
    MainUICamera = 1,
    ExtendUICamera = 2,
}
