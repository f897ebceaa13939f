// Stand-in for NGUI's UILabel: holds its text and measures it with NGUIText; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public int fontSize = 16;
	public int spacingX;
	public int spacingY;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	string mText = "";
	Overflow mOverflow = Overflow.ShrinkContent;
	string mProcessedText;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; ProcessText(); } }
	}

	public void UpdateNGUIText()
	{
		NGUIText.fontSize = fontSize;
		NGUIText.fontScale = 1f;
		NGUIText.spacingX = spacingX;
		NGUIText.spacingY = spacingY;
		NGUIText.rectWidth = mOverflow == Overflow.ResizeFreely ? 1000000 : mWidth;
		NGUIText.rectHeight = mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight ? 1000000 : mHeight;
		NGUIText.Update();
	}

	// Wraps the text to the label; shrinks the font until it fits, or resizes the label, as the
	// overflow method says.
	public void ProcessText()
	{
		UpdateNGUIText();
		bool fits = NGUIText.WrapText(mText, out mProcessedText);
		for (int size = fontSize - 1; !fits && mOverflow == Overflow.ShrinkContent && size > 0; size--)
		{
			NGUIText.fontScale = (float)size / fontSize;
			fits = NGUIText.WrapText(mText, out mProcessedText);
		}
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
		{
			Vector2 size = NGUIText.CalculatePrintedSize(mProcessedText);
			if (mOverflow == Overflow.ResizeFreely) mWidth = Mathf.Max(2, Mathf.CeilToInt(size.x));
			mHeight = Mathf.Max(2, Mathf.CeilToInt(size.y));
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
	}

	// Link positions need laid-out glyphs, and nothing is laid out here.
	public string GetUrlAtPosition(Vector3 worldPos) { return null; }
}
