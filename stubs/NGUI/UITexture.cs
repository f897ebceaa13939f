// Stand-in for NGUI's UITexture: a widget that holds a material (a placeholder's has a blank one); nothing is drawn.
using UnityEngine;

public class UITexture : UIWidget
{
	Material mMat;

	// A placeholder's texture has the blank material that its art would give it.
	public Material material
	{
		get { if (mMat == null && gameObject.InPlaceholderTree) mMat = new Material { name = name }; return mMat; }
		set { mMat = value; }
	}
}
