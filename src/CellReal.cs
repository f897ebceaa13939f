/*
 * Holds a real-valued point, as produced by CellOrd.GetReal, and gives the straight-line distance
 * between two such points.
 */
using UnityEngine;

public class CellReal
{

	public float x;
	public float y;

	public CellReal ()
	{
	}

    public CellReal(float _x, float _y)
    {
        x = _x;
        y = _y;
    }

    public float Distance(CellReal other)
    {
        float dx = x - other.x;
        float dy = y - other.y;

        return Mathf.Sqrt(dx * dx + dy * dy);
    }
}
