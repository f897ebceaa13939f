/*
 * Converts integer cell coordinates to real ones: x is kept, y is scaled by 1.1547, and odd
 * columns shift up by about 0.577.
 */
using UnityEngine;

public class CellOrd
{

	public int x;
	public int y;

	public CellOrd ()
	{
	}

    public CellOrd(int cx = 0, int cy = 0 )
    {
        x = cx;
        y = cy;
    }

    public CellReal GetReal()
    {
        var cellReal = new CellReal();
        float HEIGHT_FACTOR = 0.8660254f;
        cellReal.x = x;
        cellReal.y = y * 1.1547f + (x % 2) * HEIGHT_FACTOR / 1.5f;

        return cellReal;
    }

}
