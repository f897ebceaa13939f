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

	public UISpriteData GetAtlasSprite() { return atlas != null ? atlas.GetSprite(spriteName) : null; }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = GetAtlasSprite();
		if (sd == null || sd.width <= 0 || sd.height <= 0) return;
		width = Mathf.RoundToInt(sd.width * pixelSize);
		height = Mathf.RoundToInt(sd.height * pixelSize);
	}
}
