/// <summary>
/// A hero as the avatar and arms lists see it: its id and, nested, one of its arms.
/// </summary>
public class Hero
{
    public uint HeroID;

    public struct armesStruct
    {
        public int armesID;
    }
}
