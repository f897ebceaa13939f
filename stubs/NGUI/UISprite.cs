// Stand-in for NGUI's UISprite: holds the atlas, sprite name and fill amount; nothing is drawn.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	public Material material;
	public bool autoResizeBoxCollider;
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public float pixelSize { get { return atlas != null ? atlas.pixelSize : 1f; } }

	// A placeholder's atlas is art that holds the sprite named.
	public UISpriteData GetAtlasSprite()
	{
		UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
		return sd == null && gameObject.InPlaceholderTree ? new UISpriteData { name = spriteName } : sd;
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = GetAtlasSprite();
		if (sd == null || sd.width <= 0 || sd.height <= 0) return;
		width = Mathf.RoundToInt(sd.width * pixelSize);
		height = Mathf.RoundToInt(sd.height * pixelSize);
	}
}
