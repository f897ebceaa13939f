/// <summary>
/// Kingdom id and tile coordinate of a map position: x the kingdom, y and z the tile.
/// </summary>
public struct Vctor3
{
    public int x;
    public int y;
    public int z;

    public Vctor3(int xpos, int ypos, int zpos)
    {
        this.x = xpos;
        this.y = ypos;
        this.z = zpos;
    }
}
