// Stand-in for NGUI's UITexture: a widget that holds a material; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Material material;
}
