/*
 * An integer x, y pair; the second constructor stores two enum values as their integer codes.
 */
using UnityEngine;


public struct Vctor2
{
	public int x;
	public int y;
	public Vctor2 (int xpos, int ypos)
	{
		this.x = xpos;
		this.y = ypos;
	
	}
	public Vctor2 (OpenItemType xpos, UIItemMain_ItemType ypos)
	{
		this.x = (int)xpos;
		this.y = (int)ypos;
		
	}
}
