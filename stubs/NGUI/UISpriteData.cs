// Stand-in for NGUI's UISpriteData: one sprite's entry in an atlas.
public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;
	public int paddingTop;
	public int paddingBottom;
}
