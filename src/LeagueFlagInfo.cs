/*
 * Converts a league flag between the protocol league_flag_info message and flat int arrays.
 * flag_value_id holds seven values: form, pattern, two background color types, icon, icon color
 * type and effect. Three arrays hold the RGB of the two backgrounds and the logo. The message
 * constructor fills the arrays, and convert_Flag_info rebuilds a message from them.
 */
using proto.new_message;

public class LeagueFlagInfo
{
	/// <summary>
	/// These are the defaults when built without a message; the index order must match both
	/// conversions.
	/// </summary>
	public int[] flag_value_id ={101,201,1,1,301,1,401};
	
	public int[] bg_color1 = new int[3];

	public int[] bg_color2 = new int[3];

	public int[] Logo_color = new int[3];

	public LeagueFlagInfo()
	{
		
	}

	public LeagueFlagInfo(league_flag_info _lfi)
	{
		//联盟数据
		flag_value_id[0] = _lfi.flag_form;
		flag_value_id[1] = _lfi.flag_pattern;
		flag_value_id[2] = _lfi.flag_bf_color1.color_type;
		flag_value_id[3] = _lfi.flag_bf_color2.color_type;
		flag_value_id[4] = _lfi.flag_icon;
		flag_value_id[5] = _lfi.flag_icon_color.color_type;
		flag_value_id[6] = _lfi.flag_effect;

		
		//0:联盟旗子底色1，1:联盟旗子底色2，2:联盟旗子logo的颜色，基本色则取消，改成颜色RGB，从白到黑对应0到100
		bg_color1[0] = _lfi.flag_bf_color1.color_r;
		bg_color1[1] = _lfi.flag_bf_color1.color_g;
		bg_color1[2] = _lfi.flag_bf_color1.color_b;
		
		bg_color2[0] = _lfi.flag_bf_color2.color_r;
		bg_color2[1] = _lfi.flag_bf_color2.color_g;
		bg_color2[2] = _lfi.flag_bf_color2.color_b;
		
		Logo_color[0] = _lfi.flag_icon_color.color_r;
		Logo_color[1] = _lfi.flag_icon_color.color_g;
		Logo_color[2] = _lfi.flag_icon_color.color_b;
	}
	
	/// <summary>
	/// Builds the message from this instance's own arrays, not from _info. Each ColorInfo takes its
	/// type from flag_value_id (indexes 2, 3 and 5) and its r, g and b from the matching array.
	/// </summary>
	public league_flag_info convert_Flag_info(LeagueFlagInfo _info)
	{
		league_flag_info info =new league_flag_info();
		 info.flag_form = flag_value_id[0];
		info.flag_pattern = flag_value_id[1];
		
		ColorInfo ci1 = new ColorInfo();
		ci1.color_type = flag_value_id[2];
		ci1.color_r = bg_color1[0];
		ci1.color_g = bg_color1[1];
		ci1.color_b = bg_color1[2];
		info.flag_bf_color1 = ci1;
		
		ColorInfo ci2 = new ColorInfo();
		ci2.color_type = flag_value_id[3];
		ci2.color_r = bg_color2[0];
		ci2.color_g = bg_color2[1];
		ci2.color_b = bg_color2[2];
		info.flag_bf_color2 = ci2;

		info.flag_icon =flag_value_id[4];
		
		ColorInfo ci3 = new ColorInfo();
		ci3.color_type = flag_value_id[5];
		ci3.color_r = Logo_color[0];
		ci3.color_g = Logo_color[1];
		ci3.color_b = Logo_color[2];
		info.flag_icon_color = ci3;
		
		info.flag_effect =flag_value_id[6];
		
		return info;
	}
}
