/*
 * Central colour table with RRGGBB hex strings for text and player names, plus the ItemRare1 array
 * of six semi-transparent Colors indexed 0 to 5 by item quality, where any other index throws.
 */
using UnityEngine;

public static class ColorValue {
	
	//NGUI字体颜色
	public const string Black_Color = "010101";
	/// <summary>
	/// Each string is six hex digits with no leading '#', mixing upper and lower case. Being const,
	/// these values are copied into callers at compile time, while ItemRare1 is a static field
	/// whose elements can be reassigned at run time.
	/// </summary>
	public const string Red_Color = "FF2200";
	public const string Blue_Color = "4485ff";
	public const string Green_Bright_Color = "00F600"; //亮绿
	public const string Green_Dim_Color = "008F01"; //暗绿
	public const string Green_Deep_Color = "003d11"; //墨绿
	public const string Brown_Color = "381600";
	public const string Gold_Color = "FFF300";
	public const string Gold_M_Color = "F2E32E";
	public const string Gray_Color = "C1C1C1";
	public const string Label_Color = "FBFFC9"; //米黄色
	public const string Purple_Color = "AE00CD";
	public const string Blue_Y_name_Color = "00BDFF"; //玩家名字颜色
	public const string Red_E_name_Color = "FF391A"; //玩家名字颜色
	public const string Green_F_name_Color = "00F47B"; //玩家名字颜色
	public const string Black_shallow_Color = "5b5955"; //浅黑色
	
	//物品品质颜色：白 绿 蓝 紫 橙 红
	public static Color[] ItemRare1 = new Color[]{new Color(1f, 1f, 1f, 0.5921569f),
		new Color(0f,0.9607843f, 0.21960784f, 0.5921569f),
		new Color(0f, 0.70980394f, 0.9607843f, 0.5921569f),
		new Color(0.99215686f, 0.34509805f, 1f, 0.5058824f),
		new Color(1f, 0.49019608f, 0f, 0.78431374f),
		new Color(1f, 0f, 0f, 0.78431374f)};
}
