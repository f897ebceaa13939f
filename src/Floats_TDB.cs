/// <summary>
/// A pair of floats: a camera move on x and z, or a current and a future donate price.
/// </summary>
public struct Floats_TDB
{
    public float _One;
    public float _Two;

    public Floats_TDB(float one, float two)
    {
        _One = one;
        _Two = two;
    }
}
