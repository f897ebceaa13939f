// Stand-in for NGUI's UITexture: a widget that holds a texture and material; nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
}
